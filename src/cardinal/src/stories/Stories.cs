/*
 * Keeps the client's tree of stories, built from server messages. Start exposes the private
 * dictionaries through read-only properties and subscribes to the session. Request sends
 * GetAllStories, and the AllStories reply fills roots and starts each root's own request. Each
 * StoryStatus reply either builds a root's landing-node tree, indexing every node that has an ID,
 * or applies changes to the tree already built. A disconnect clears everything so the cycle can
 * start again. The version rises on each status message and on each change of Initialized.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using cardinal.cards.data;
using cardinal.data;
using cardinal.preferences;
using cardinal.src.prefabs.tagModules;
using cardinal.src.stories.commands;
using cardinal.src.stories.data;
using cardinal.src.stories.messages;
using cardinal.src.stories.messages.outgoing;
using solnerex.core;
using solnerex.core.archetypes;
using solnerex.core.attributes;
using solnerex.core.collection;
using solnerex.core.commands;
using solnerex.core.data;
using solnerex.core.data.async;
using solnerex.core.data.composition;
using solnerex.core.ids;
using solnerex.core.localization;
using solnerex.core.prefabs;
using solnerex.core.session;
using solnerex.core.settings;
using solnerex.core.settings.playerPrefs.definitions;
using solnerex.iap.store;
using hydra.attributes;
using hydra.enums;
using UnityEngine;

namespace cardinal.src.stories
{
	public class Stories : MonoBehaviour, IAsyncData, IVersionedModel
	{

		/// <summary>
		/// Keyed by story name; filled by handleRoots and emptied on disconnect.
		/// </summary>
		private readonly Dictionary<string, StoryRootComponent> roots = new Dictionary<string, StoryRootComponent>();
		/// <summary>
		/// Holds every node with an ID from all landing trees, so a node can be found without
		/// walking a tree.
		/// </summary>
		private readonly Dictionary<StoryNodeID, StoryNodeComponent> mapNodes = new Dictionary<StoryNodeID, StoryNodeComponent>();
		
		private ulong version;
		private SessionProvider session;
		private bool initialized;
		private bool requested;

		public bool Initialized 
		{
			get { return initialized; }
			private set
			{
				// Only a real change bumps the version, so setting the same value twice does not
				// count as an update.
				if (initialized != value)
				{
					version++;
					initialized = value;
				}
			}
		}

		#region Properties and Constructors

		/// <summary>
		/// Both are assigned in Start, so they are null until then.
		/// </summary>
		public ReadOnlyDictionary<string, StoryRootComponent> Roots { get; private set; }
		public ReadOnlyDictionary<StoryNodeID, StoryNodeComponent> MapNodes { get; private set; }
		
		public ulong Version { get { return version; } }

		/// <summary>
		/// True when any root's landing node is not Completed, because the loop stops at the first
		/// such root; with no roots it stays false.
		/// </summary>
		public bool AnyStoryInProgress
		{
			get
			{
				bool anyStoryInProgress = false;

				foreach(var root in Roots.Values)
				{
					anyStoryInProgress = root.LandingNode.State != State.Completed;
					if(anyStoryInProgress == true){ break; }
				}

				return anyStoryInProgress;
			}
		}

		#endregion
		#region Lifecycle

		void Start()
		{
			MapNodes = new ReadOnlyDictionary<StoryNodeID, StoryNodeComponent>(mapNodes);
			Roots = new ReadOnlyDictionary<string, StoryRootComponent>(roots);

			// The same handlers are removed in OnDestroy, so the session stops calling this object
			// once it is destroyed.
			session = SessionProvider.Find();
			session.AddListener<StoryStatus>(handleStatus);
			session.AddListener<AllStories>(handleRoots);
			session.AddListener<SessionProvider.Disconnected>(disconnected);
		}

		void OnDestroy()
		{
			session.RemoveListener<StoryStatus>(handleStatus);
			session.RemoveListener<AllStories>(handleRoots);
			session.RemoveListener<SessionProvider.Disconnected>(disconnected);
		}

		#endregion

		/// <summary>
		/// A request flag is raised before the reply comes back, so repeated calls send GetAllStories
		/// only once until a disconnect resets it.
		/// </summary>
		public void Request()
		{
			if(requested == false)
			{
				requested = true;

				session.Write(new GetAllStories());
			}
		}

		/// <summary>
		/// Each story name must be new, because Dictionary.Add throws if the same name arrives
		/// twice before a disconnect clears the table.
		/// </summary>
		void handleRoots(AllStories msg)
		{
			foreach (var s in msg.Stories)
			{
				var root = Create(s, this);
				roots.Add(root.StoryName, root);
				
				root.Request();
			}

			// Initialized is set only after every root reports Initialized. With an empty
			// list it can be set at once.
			CommandUtil.Execute(
				new While(() => roots.Any(root => root.Value.Initialized == false)
			).Then(() => Initialized = true));
			
		}

		void handleStatus(StoryStatus msg)
		{
			// The story is named by the first entry of the StoryNames attribute. That name must
			// already be in roots from an AllStories reply, or the indexer throws.
			string storyName = msg.Status.Attributes
				.GetAttribute<string[]>( HydraAttributes.StoryNames ).Value
				.FirstOrDefault();

			var root = roots[storyName];

			// The first status for a story builds and indexes the tree. Later ones update that
			// tree in place, so mapNodes is not rebuilt.
			if (root.LandingNode != null)
			{
				root.LandingNode.ApplyChanges(msg.Status);
			}
			else
			{
				var landingNode = Create(msg.Status);
				processNodeRecursively(landingNode);

				root.LandingNode = landingNode;
			}

			version++;
		}

		/// <summary>
		/// The Conditional attribute drops calls to this method from builds where INTERNAL is not
		/// defined.
		/// </summary>
		[Conditional("INTERNAL")]
		void logChanges(StringBuilder builder, StoryNodeComponent node, SerializableStoryNode serialized)
		{
			//level
			var difficulty = node.GetOne<StoryDifficultyLevelData>();
			if (difficulty.Value != null)
			{
				builder.Append(difficulty.Value.ToString());
				builder.Append("  ");
			}

			//name
			builder.Append(node.GetOne<NameData>().Name);

			if (node.State != serialized.State)
			{
				builder.Append(" !!!!!!!!!");
			}

			//state
			builder.Append("\n    Previous State: ");
			builder.Append(node.State);
			builder.Append("\n    New State: ");
			builder.Append(serialized.State);
			builder.Append("\n");

			//child nodes
			int count = 0;
			foreach (var child in node.Children)
			{
				count++;
			}
		}

		private void processNodeRecursively(StoryNodeComponent node)
		{
			//if node has no id just dont add it to the dictionary
			if (node.ID != null)
			{
				// Indexer assignment rather than Add, so a repeated ID keeps the last node visited
				// instead of throwing.
				mapNodes[node.ID] = node;
			}
			foreach (var n in node.Children)
			{
				processNodeRecursively(n);
			}
		}

		public static StoryNodeComponent Create(SerializableStoryNode serializedNode, StoryNodeComponent parent = null)
		{
			var storyPart = new StoryNodeComponent(serializedNode, parent);
			var attributes = (ReadOnlyAttributes)storyPart;

			var composition = new DataComposition(
				storyPart,
				new NameData( attributes.GetAttribute<LocalizableText>( HydraAttributes.Name ) ),
				new StoryNodeLockReasonData( storyPart ),
				new StoryDifficultyLevelData( attributes ),
				new StoryNodeChoicesData( attributes ),
				new StoryNodeScriptData( attributes ),
				new StoryNodeOpponents(attributes),
				new CardImageData(attributes),
				new StoryPermitRewardData(storyPart)
			);

			//this node is a root node
			if (storyPart.Parent == null)
			{
				var difficulty = composition.Add<SelectedDifficulty>(new SelectedDifficulty(Prefs.SelectedStoryDifficulty));
			}

			return storyPart;
		}

		public static StoryRootComponent Create(SerializableStoryRoot serializableRoot, Stories stories)
		{
			var storyRoot = new StoryRootComponent(serializableRoot, SessionProvider.Find());
			var attributes = (ReadOnlyAttributes)storyRoot;
			// One lock-reason instance is passed both to the composition and to
			// RootStoryStateData.
			var lockReason = new RootLockReasonData(storyRoot, stories);
			
			var composition = new DataComposition(
				storyRoot,
				lockReason,
				new NameData( attributes.GetAttribute<LocalizableText>( HydraAttributes.Name ) ),
				new DescriptionData( attributes.GetAttribute<LocalizableText>( HydraAttributes.Description ) ),
				new RootStoryStateData( storyRoot, lockReason),
				new CardImageData(attributes)
			);

			return storyRoot;
		}

		private void disconnected()
		{
			mapNodes.Clear();
			roots.Clear();
			// Clearing the flag lets the next Request send GetAllStories again; setting
			// Initialized to false bumps the version if it was true.
			requested = false;
			Initialized = false;
		}

		public StoryNodeComponent GetNextEpisode(string storyName)
		{
			// The landing node's children are filtered by their StoryDifficultyLevelData against
			// the selection, or against Normal when no SelectedDifficulty is attached. For
			// example, with Hard selected, the first Current episode under the Hard children is
			// returned, or null if none is Current.
			var storyNode = roots[storyName].LandingNode;
			SelectedDifficulty dif;
			var difficulty = storyNode.TryGetOne(out dif) == true ? dif.Difficulty : DifficultyLevel.Normal;
			
			var episodeNodes = storyNode.Children
				.Where(map => map.GetOne<StoryDifficultyLevelData>().Difficulty == difficulty)
				.SelectMany(map => map.Children)
				.Where(episode => episode.State == State.Current);
			
			var nextEpisodeNode = episodeNodes.FirstOrDefault();

			return nextEpisodeNode;
		}

		public static Stories Find()
		{
			return Finder.FindOrThrow<Stories>();
		}

		public IEnumerator CompleteStoryPurchase(HydraProductData product)
		{
			// Only roots whose names appear in the product's StoryNames are refreshed, all in
			// parallel behind a spinner.
			var storiesToRefresh =
				Roots.Where(x => product.StoryNames.Contains(x.Key)).Select(x => x.Value.Refresh().AsCommand());
			
			yield return new ExecuteParallel(storiesToRefresh).WithSpinner();
		}
	}
}
