using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using cardinal.src.stories.messages;
using hydra.attributes;
using solnerex.core;
using solnerex.core.attributes;
using solnerex.core.data.composition;
using solnerex.core.products;

namespace cardinal.src.stories.data {
/// <summary>
/// One node of a story's tree (the landing node, a map, an episode or a step of an episode) as a
/// data component: its ID, kinds, state, attributes and children, as the server's StoryStatus
/// sends them. Reads as its attributes. Later statuses are applied in place, raising its Version.
/// </summary>
public class StoryNodeComponent : VersionedDataComponent
	{
		private readonly MutableAttributes attributes = new MutableAttributes();
		private readonly List<StoryNodeComponent> children = new List<StoryNodeComponent>();

		public StoryNodeComponent(SerializableStoryNode serialized, StoryNodeComponent parent)
		{
			ID = serialized.StoryNodeID;
			Parent = parent;
			Children = new ReadOnlyCollection<StoryNodeComponent>(children);
			take(serialized);
			if (serialized.Children != null)
			{
				foreach (var child in serialized.Children)
				{
					children.Add(Stories.Create(child, this));
				}
			}
		}

		public StoryNodeID ID { get; private set; }
		public Kind Kind { get; private set; }
		public NodeKind? NodeKind { get; private set; }
		public State State { get; private set; }

		/// <summary>
		/// Whether the server still owes the player this node's rewards.
		/// </summary>
		public bool NeedToClaimRewards { get; private set; }

		/// <summary>
		/// Null for the landing node.
		/// </summary>
		public StoryNodeComponent Parent { get; private set; }

		public IList<StoryNodeComponent> Children { get; private set; }

		/// <summary>
		/// The first of the node's story names.
		/// </summary>
		public string StoryName
		{
			get
			{
				var names = attributes.GetAttribute(HydraAttributes.StoryNames).Value;
				return names == null ? null : names.FirstOrDefault();
			}
		}

		public StoryRootComponent StoryRoot
		{
			get { return Stories.Find().Roots[StoryName]; }
		}

		public bool LastNodeInEpisode
		{
			get { return attributes.GetAttribute(HydraAttributes.LastNodeInEpisode).Value ?? false; }
		}

		public RewardDefinition[] Rewards
		{
			get { return attributes.GetAttribute(HydraAttributes.Rewards).Value; }
		}

		public ReadOnlyAttribute<T> GetAttribute<T>(AttributeDefinition<T> definition)
		{
			return attributes.GetAttribute(definition);
		}

		/// <summary>
		/// Takes a newer status of this node: its own fields, then its children by ID; a child the
		/// node does not hold yet is built and added.
		/// </summary>
		public void ApplyChanges(SerializableStoryNode serialized)
		{
			take(serialized);
			if (serialized.Children != null)
			{
				foreach (var child in serialized.Children)
				{
					var held = children.FirstOrDefault(x => x.ID == child.StoryNodeID);
					if (held != null)
					{
						held.ApplyChanges(child);
					}
					else
					{
						children.Add(Stories.Create(child, this));
					}
				}
			}
			markDirty();
		}

		private void take(SerializableStoryNode serialized)
		{
			Kind = serialized.Kind;
			NodeKind = serialized.NodeKind;
			State = serialized.State;
			NeedToClaimRewards = serialized.ClaimRewards;
			if (serialized.Attributes != null)
			{
				attributes.UpdateWith(serialized.Attributes);
			}
		}

		public static implicit operator ReadOnlyAttributes(StoryNodeComponent node)
		{
			return node.attributes;
		}
	}
}
