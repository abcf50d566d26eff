using System.Collections;
using System.Collections.Generic;
using System.Linq;
using cardinal.src.stories.messages;
using cardinal.src.stories.messages.outgoing;
using hydra.attributes;
using solnerex.core.attributes;
using solnerex.core.data.composition;
using solnerex.core.session;

namespace cardinal.src.stories.data {
/// <summary>
/// One story as the server lists it (name, state, attributes), with the tree of its nodes once
/// its status has come: Request asks for the status, Initialized tells it has come, Refresh asks
/// again and waits for the answer.
/// </summary>
public class StoryRootComponent : VersionedDataComponent
	{
		private readonly SessionProvider session;
		private readonly MutableAttributes attributes = new MutableAttributes();
		private StoryNodeComponent landingNode;

		public StoryRootComponent(SerializableStoryRoot serialized, SessionProvider session)
		{
			this.session = session;
			StoryName = serialized.Story;
			State = serialized.State;
			if (serialized.Attributes != null)
			{
				attributes.UpdateWith(serialized.Attributes);
			}
		}

		public string StoryName { get; private set; }
		public State State { get; private set; }

		/// <summary>
		/// The root of the story's node tree; null until the first status has come.
		/// </summary>
		public StoryNodeComponent LandingNode
		{
			get { return landingNode; }
			set
			{
				landingNode = value;
				markDirty();
			}
		}

		public bool Initialized
		{
			get { return landingNode != null; }
		}

		public override ulong Version
		{
			get { return base.Version + (landingNode == null ? 0 : landingNode.Version); }
		}

		public void Request()
		{
			session.Write(new GetStoryStatus { Story = StoryName });
		}

		/// <summary>
		/// Asks for the story's status again and ends when the answer for this story has come.
		/// </summary>
		public IEnumerator Refresh()
		{
			bool waiting = true;
			System.Action<StoryStatus> handle = status =>
			{
				var names = status.Status.Attributes == null ? null : status.Status.Attributes.GetAttribute(HydraAttributes.StoryNames).Value;
				if (names != null && names.FirstOrDefault() == StoryName)
				{
					waiting = false;
				}
			};
			session.AddListener(handle);
			Request();
			while (waiting)
			{
				yield return null;
			}
			session.RemoveListener(handle);
		}

		/// <summary>
		/// The node and every node under it, depth first.
		/// </summary>
		public static IEnumerable<StoryNodeComponent> AllNodesForStory(StoryNodeComponent node)
		{
			yield return node;
			foreach (var child in node.Children)
			{
				foreach (var each in AllNodesForStory(child))
				{
					yield return each;
				}
			}
		}

		public static implicit operator ReadOnlyAttributes(StoryRootComponent root)
		{
			return root.attributes;
		}
	}
}
