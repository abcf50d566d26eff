/*
 * Drives a story node's animator from its state and passes clicks to the NodeSelection found in
 * Awake. dirtyUpdate sets one state flag. UpdateSelection toggles Selected and, when selected,
 * feeds the speaker image provider. Match setup and opponent avatar loading are separate entry
 * points.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using solnerex.core;
using cardinal.src.stories.data;
using cardinal.src.stories.map;
using cardinal.src.stories.messages;
using cardinal.src.assetBundles;

namespace cardinal.src.stories.renderers
{
	public class StoryNodeRenderer : VersionedSubscriber<StoryNodeComponent>
	{
		private Animator animator;
		private NodeSelection selection;
		[SerializeField]
		private AssetBundleTexture abt;
		[SerializeField]
		private SubscriptionProvider speakerImageProvider;

		void Awake()
		{
			animator = GetComponentInChildren<Animator>();
			selection = Finder.FindOrThrow<NodeSelection>();
			GetComponentInChildren<Button>().onClick.AddListener(onClick);
		}

		public void SwapAvatar()
		{
			animator.SetTrigger("AvatarSwap");
		}

		protected override void dirtyUpdate()
		{
			// Clearing all five flags first leaves only the one set below true. Any state not
			// listed falls through to Hidden.
			animator.SetBool("Completed", false);
			animator.SetBool("Available", false);
			animator.SetBool("New", false);
			animator.SetBool("Hidden", false);
			animator.SetBool("Current", false);
			switch(Model.State)
			{
				case State.Unlocked:
					animator.SetBool("Available", true);
					break;
				case State.Completed:
					animator.SetBool("Completed", true);
					break;
				case State.New:
					animator.SetBool("New", true);
					break;
				case State.Current:
					animator.SetBool("Current", true);
					break;
				default:
					animator.SetBool("Hidden", true);
					break;
			}
		}

		void onClick()
		{
			selection.TrySelectNode(this, Model);
		}

		public void UpdateSelection(bool selected)
		{
			animator.SetBool("Selected", selected);

			if(selected)
			{
				// A completed node with a New or Unlocked child shows the first such child's
				// script data instead of its own. For example, children [Completed, New] show the
				// New child's speakers.
				speakerImageProvider.Data = new solnerex.core.data.composition.DataComposition(
					(Model.State == State.Completed && Model.Children.Any(x=>x.State == State.New || x.State == State.Unlocked)) ?
						Model.Children.First(x=>x.State==State.New || x.State==State.Unlocked).GetOne<StoryNodeScriptData>().Clone() :
						Model.Composition.GetOne<StoryNodeScriptData>().Clone());
			}
		}

		public void ConfigureForMatch()
		{
			animator.SetBool("InMatch",true);
		}

		public void SetOpponentAvatar(string opponentImage)
		{
			// A null name becomes an empty string before lowercasing.
			opponentImage = (opponentImage ?? string.Empty).ToLower();

			abt.LoadAsset(opponentImage);
		}
	}
}
