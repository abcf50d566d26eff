/*
 * Builds the story landing screen once LoadSelectedStory has supplied a landing node through Init.
 * Start waits for that node and binds its composition to the SubscriptionProvider, so subscribers
 * in the scene get its data. It then loads the story's background and UI prefabs by tag name and
 * points the back button at the main menu. Finally it waits for products and the store behind a
 * spinner before playing the scene intro.
 */
using System.Collections;
using cardinal.src.prefabs.tagModules;
using cardinal.src.stories.data;
using cardinal.src.ui.commands;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.data;
using solnerex.core.data.async;
using solnerex.core.data.composition;
using solnerex.core.ids;
using solnerex.core.prefabs;
using solnerex.core.util.Instantiation;
using solnerex.iap.store;
using hydra.attributes;
using hydra.enums;
using UnityEngine;
using Component = UnityEngine.Component;

namespace cardinal.src.stories.storylanding
{
	[RequireComponent(typeof(SubscriptionProvider), typeof(Canvas))]
	public class StoryLandingScene : MonoBehaviour
	{
		[SerializeField] private TagsLookup storyLandingUILookup;
		[SerializeField] private RectTransform uiRoot;
		[SerializeField] private RectTransform backgroundRoot;
		[SerializeField] private Transform stingerRoot;
		[SerializeField] private solnerex.core.util.Instantiation.RectTransformInstantiator backButtonInstantiator;

		public Transform StingerRoot => stingerRoot;

		public string StoryName => storyNode.StoryName;

		SubscriptionProvider provider;

		private StoryNodeComponent storyNode;

		public void Init(StoryNodeComponent storyNode)
		{
			this.storyNode = storyNode;
		}
		
		IEnumerator Start()
		{
			provider = GetComponent<SubscriptionProvider>();

			// Waits at most five seconds of game time for Init; after that the scene returns to
			// the main menu.
			float timeout = Time.time + 5f;

			while (storyNode == null && Time.time <= timeout)
			{
				yield return null;
			}

			if (storyNode == null)
			{
				Debug.LogError("No story to load! Is there a missing LoadSelectedStory command? Redirecting to Main Menu.");

				CommandUtil.Execute(new ChangeScene(SceneName.MainMenu));
				yield break;
			}

			provider.Data = storyNode.Composition;

			// A story node without a name falls back to this default, so the lookups below still
			// have a key.
			string storyName = "DBH";
			if (CollectionUtil.IsEmpty(storyNode.StoryName))
				Debug.LogWarning("No StoryName! Using \"DBH\" instead.");
			else
				storyName = storyNode.StoryName;

			PrefabLookupEntry<TagsMetadata> backgroundEntry = null;
			// The background is found under the story name plus _background, and the UI under the
			// plain story name.
			if (!storyLandingUILookup.TryGetFirst(TagContext.WithName(storyName + "_background"), out backgroundEntry))
				Debug.LogError("No background found for " + storyName + "_background");
			GameObjectUtil.Instantiate(Resources.Load(backgroundEntry.ResourcePath), backgroundRoot);

			PrefabLookupEntry<TagsMetadata> uiEntry = null;
			if (!storyLandingUILookup.TryGetFirst(TagContext.WithName(storyName), out uiEntry))
				Debug.LogError("No UI found for " + storyName);

			GameObject uiPrefab = (GameObject) GameObjectUtil.Instantiate(Resources.Load(uiEntry.ResourcePath), uiRoot);
			// Moving the UI to the first sibling index makes the other children of uiRoot draw on
			// top of it.
			uiPrefab.transform.SetSiblingIndex(0);

			backButtonInstantiator.GetComponentInChildren<cardinal.ui.BackButton>().ManualDestination = SceneName.MainMenu;
			
			var showSpinnerAndChangeSceneCommand =
				new ShowSpinnerWhileWaitingForAsyncData(Finder.FindOrThrow<cardinal.data.ProductsProvider>(),
						Finder.FindOrThrow<IAPStoreFactory>())
					.Then(new ChangeSceneIntro()).AsCommand();
			
			CommandUtil.Execute(showSpinnerAndChangeSceneCommand);
		}
	}
}
