/*
 * Loads the scene for a story map node additively and merges it into the current canvas, then
 * finishes setting up the map. LoadContentForMap stores the node and starts the load. loadComplete
 * then waits until the scene reports loaded, reparents its roots, fills the replay UI, map
 * material and player node, hooks the back button and plays the intro. Every later step reads the
 * stored node, so LoadContentForMap must run first.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using System.Collections;
using solnerex.core.data.composition;
using solnerex.core.platform;
using solnerex.core.commands;
using cardinal.ui;
using cardinal.cards.data;
using cardinal.src.account;
using cardinal.src.stories.data;
using cardinal.src.stories.commands;
using cardinal.src.stories.storylanding;
using cardinal.src.profile;

namespace cardinal.src.stories.map
{
	public class StoryMapContentLoader : MonoBehaviour
	{
		[System.Serializable]
		public class NodeEvent : UnityEvent<StoryNodeComponent>
		{ }

		#region Serialize backing fields
		[SerializeField]
		private NodeEvent onMapContentLoaded = new NodeEvent();
		[SerializeField]
		private NodeEvent onSceneIntroCompleted = new NodeEvent();
		[SerializeField]
		private PlatformDependentInstantiator backButtonInstantiator;
		[SerializeField]
		private Transform canvasRoot;
		[SerializeField]
		private SubscriptionProvider cinematicReplayUI;
		[SerializeField]
		private SubscriptionProvider playerNode;
		[SerializeField]
		private Renderer mapPlane;
		[SerializeField]
		private string mapsPath;
		#endregion

		public NodeEvent OnMapContentLoaded
		{
			get{return onMapContentLoaded;}
		}
		public NodeEvent OnSceneIntroCompleted
		{
			get{return onSceneIntroCompleted;}
		}

		StoryNodeComponent episodeScenario;

		public void LoadContentForMap(StoryNodeComponent node)
		{
			episodeScenario = node;

			// The scene name is the node's name ID with "master" replaced by "normal", so
			// "ep1_master" loads "ep1_normal".
			SceneManager.LoadScene(node.GetOne<solnerex.core.data.NameData>().Value.ID.Replace("master","normal"), LoadSceneMode.Additive);
			// Unity performs LoadScene on the following frame, so subscribing after the call still
			// catches this load's sceneLoaded event.
			SceneManager.sceneLoaded += loadComplete;
		}

		void loadComplete(Scene scene, LoadSceneMode mode)
		{
			// Unsubscribing at once makes the handler react to a single load only.
			SceneManager.sceneLoaded -= loadComplete;

			CommandUtil.Execute(
				new While(() => !scene.isLoaded).
				Then(()=>
					{
						var objects = scene.GetRootGameObjects();
						foreach(var o in objects)
						{
							// Keeping world position moves each root under canvasRoot without
							// shifting it. Moving each root to first sibling in turn draws the
							// content behind the existing children, with the roots in reverse
							// order.
							o.transform.SetParent(canvasRoot, true);
							o.transform.SetAsFirstSibling();
						}
						onMapContentLoaded.Invoke(episodeScenario);

						cinematicReplayUI.Data = episodeScenario.Composition;

						var map = episodeScenario.Parent.GetOne<CardImageData>();
						// The material path is mapsPath plus the parent node's image, so "maps/"
						// with "forest" loads "maps/forest".
						mapPlane.material = Resources.Load<Material>(mapsPath + map.Image);

						var account = solnerex.core.Finder.FindOrThrow<solnerex.core.account.AccountProvider>().Account;
						playerNode.Data = new DataComposition( new VersionedTitleData(account.GetOne<AccountTitleData>().titleId.Value),
																new solnerex.core.data.composition.NestedName(account.GetOne<solnerex.core.data.composition.NameLookup>()));
					}).
				Then(registerOnBackPressed()).
				Then(new ChangeSceneIntro().Then(()=>onSceneIntroCompleted.Invoke(episodeScenario))));
		}

		IEnumerator registerOnBackPressed()
		{
			// Waits a frame at a time, because the BackButton can only be found once the
			// instantiator has created it.
			for(;!backButtonInstantiator.Instantiated;)
				yield return null;

			// this is bad, but WAR doesn't give us very good accessability when scene hierarchies are manually constructed into 1 scene
			backButtonInstantiator.GetComponentInChildren<BackButton>().ManualOnClickAction = onBackPressed;
		}

		void onBackPressed()
		{
			CommandUtil.Execute(
				new ChangeScene(SceneName.StoryLanding).
				Then(new LoadSelectedStory(Stories.Find().Roots[episodeScenario.StoryName])));
		}
	}
}
