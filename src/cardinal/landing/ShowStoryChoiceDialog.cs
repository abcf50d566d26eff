/*
 * Builds the landing page's story list and routes clicks and selections from it. Start caches the
 * campaign, story, scenario, navigation and prefab-loader lookups, so it must run before
 * setChoices or onClick. onClick sends the player straight to the campaign scene until act 0 is
 * completed, and opens the base dialog otherwise. setChoices gathers root scenarios and all
 * stories and sorts them in place. highlightAndSort fills the shared highlighted set, and each
 * choice is then wrapped in a StorySelectItem with its highlight flag. onSelectionMade turns the
 * chosen item into a scene change, a store dialog, or a story refresh and load.
 */
using System.Collections;
using System.Collections.Generic;
using cardinal.src;
using cardinal.src.campaign.data;
using cardinal.src.data;
using cardinal.src.scenes.transitions.scenetransitions;
using cardinal.src.stories;
using cardinal.src.stories.data;
using cardinal.src.stories.storylanding;
using cardinal.src.ui;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.data.composition;
using solnerex.core.progression;
using JsonFx.Linq;
using UnityEngine;

namespace cardinal.landing
{
	[RequireComponent(typeof(Animator))]
	public sealed class ShowStoryChoiceDialog : ShowChoiceDialog
	{
		/// <summary>
		/// Prefab name handed to subItemLoader.LoadPrefab; each list item loads its own tile from
		/// it.
		/// </summary>
		[SerializeField]
		string basicStoryTile;

		[SerializeField]
		OpenStoryPurchaseDialog storeBehaviour;


		Stories stories;
		Scenarios scenarios;
		CampaignProvider campaign;
		LandingNavigationAuthority navAuthority;
		DialogSubItemLoader subItemLoader;


		void Start()
		{
			GetComponent<Animator>().SetInteger("LockStatus", (int)Locks.None);

			campaign = CampaignProvider.Find();
			stories = Stories.Find();

			scenarios = Finder.FindOrThrow<Scenarios>();

			navAuthority = Finder.FindOrThrow<LandingNavigationAuthority>();

			subItemLoader = DialogSubItemLoader.Find();
		}


		protected override IEnumerator onClick()
		{
			// Once a scene change has been signalled, later clicks do nothing, so a second tap
			// can't start a second transition.
			if(navAuthority.Leaving)
				yield break;

			// SignalLeaving is set before the scene change is awaited, so clicks during the change
			// are dropped by the check above.
			if(!campaign.ActCompleted(0))
			{
				navAuthority.SignalLeaving();
				yield return CommandUtil.Execute(new ChangeScene(SceneName.Campaign));
			}
			else
			{
				yield return base.onClick();
			}
		}


		/// <summary>
		/// Root scenarios (Parent == null) are added first and then every story root. The order
		/// only matters as input to the sort. highlighted is filled before the items are built, so
		/// the Contains check in the lambda sees this call's highlights.
		/// </summary>
		protected override void setChoices()
		{
			//collect the existing available stories
			List<DataComposition> availableChoices = scenarios.Roots.Where(scenario => scenario.Parent == null).Select(scenario => scenario.Composition).ToList();
			availableChoices.AddRange(stories.Roots.Select(story => story.Value.Composition)); //add all stories

			highlightAndSort(availableChoices);

			choices = new SelectOneFromList<PrefabDataComponent<SelectableListItem>>(availableChoices.Select<DataComposition, PrefabDataComponent<SelectableListItem>>(choice => new StorySelectItem(subItemLoader.LoadPrefab(basicStoryTile), choice, highlighted.Contains(choice))));
		}


		/// <summary>
		/// Written by highlightAndSort and read by setChoices; it is cleared on each rebuild, so
		/// stale highlights never carry over.
		/// </summary>
		readonly HashSet<DataComposition> highlighted = new HashSet<DataComposition>();

		/// <summary>
		/// Highlights the next story, and sorts the choices by state.
		/// </summary>
		void highlightAndSort(List<DataComposition> choices)
		{
			highlighted.Clear();

			foreach(DataComposition choice in choices)
			{
				StoryStateData state = choice.GetOne<StoryStateData>();

				// Every InProgress or NeverPlayed choice is highlighted. GetOne expects each
				// composition to carry a StoryStateData.
				if(state.State == StoryStateData.States.InProgress || state.State == StoryStateData.States.NeverPlayed)
				{
					highlighted.Add(choice);
				}
			}

			choices.Sort(sort);

			// This fallback highlights the first sorted choice only when nothing else is
			// highlighted and that choice is Available. choices[0] needs a non-empty list.
			if(highlighted.Count == 0 && choices[0].GetOne<StoryStateData>().State == StoryStateData.States.Available)
			{
				highlighted.Add(choices[0]);
			}
		}


		/// <summary>
		/// Completed choices sort last, Available ones just before them, and all other states
		/// first. For example, with a InProgress and b Completed, bState is Completed, so the
		/// result is -1 and a comes first. When the states are equal, the campaign goes first,
		/// except among Completed choices, where stories come first.
		/// </summary>
		static int sort(DataComposition a, DataComposition b)
		{
			if(a == b)
				return 0;

			StoryStateData.States aState = a.GetOne<StoryStateData>().State;
			StoryStateData.States bState = b.GetOne<StoryStateData>().State;

			if(aState != bState) //different states
			{
				if(aState == StoryStateData.States.Completed)
					return 1;
				else if(bState == StoryStateData.States.Completed)
					return -1;
				else if(aState == StoryStateData.States.Available)
					return 1;
				else if(bState == StoryStateData.States.Available)
					return -1;

				return mixedTypeSort(a, b, campaignFirst: true);
			}

			//states are the same

			if(aState == StoryStateData.States.Completed)
				return mixedTypeSort(a, b, campaignFirst: false);
			else
				return mixedTypeSort(a, b, campaignFirst: true);
		}


		/// <summary>
		/// A composition without a StoryRootComponent counts as the campaign. For a mixed pair,
		/// aIsCampaign ^ campaignFirst decides the order. With a as the campaign and campaignFirst
		/// true, true^true is false, giving -1 (a first); with campaignFirst false it gives 1 (a
		/// after). Two campaigns log an error and compare ScenarioID; two stories compare
		/// StorySortOrder.
		/// </summary>
		static int mixedTypeSort(DataComposition a, DataComposition b, bool campaignFirst)
		{
			StoryRootComponent storyA;
			StoryRootComponent storyB;
			bool aIsCampaign = !a.TryGetOne(out storyA);
			bool bIsCampaign = !b.TryGetOne(out storyB);

			if(aIsCampaign != bIsCampaign) // mixed data items
			{
				return aIsCampaign ^ campaignFirst ? 1 : -1;
			}
			if(aIsCampaign)
			{
				Debug.LogError("Multiple campaigns found! Sort is confused.");
				return a.GetOne<ScenarioComponent>().ScenarioID.CompareTo(b.GetOne<ScenarioComponent>().ScenarioID);
			}

			return storySort(storyA, storyB);
		}


		static int storySort(StoryRootComponent a, StoryRootComponent b)
		{
			return a.StorySortOrder.CompareTo(b.StorySortOrder);
		}


		/// <summary>
		/// Selections that aren't a CompositionPrefabDataComponent are ignored.
		/// </summary>
		protected override IEnumerator onSelectionMade(DataComponent selection)
		{
			//cast selection into a PrefabDataComponent
			CompositionPrefabDataComponent selected = selection as CompositionPrefabDataComponent;
			if(selected != null)
			{
				IEnumerator command;

				//Start story button pressed, attempt to start selected story
				LockReasonData lockReason;
				
				if(selected.Data.Has<ScenarioComponent>())
				{
					command = new ChangeScene(SceneName.Campaign);
				}
				else if(selected.Data.TryGetOne(out lockReason) && lockReason.NotPurchased)
				{
					// Noop keeps a command to execute on this branch while the store dialog is
					// opened for the unpurchased story.
					command = new Noop();
					storeBehaviour.Open(selected.Data.GetOne<StoryRootComponent>());
				}
				else 
				{
					// The story is refreshed behind a spinner, then the StoryLanding scene opens,
					// then the story loads. SignalLeaving is called before that chain runs, so
					// clicks during the refresh are dropped by onClick.
					command = new ExecuteEnumerator(selected.Data.GetOne<StoryRootComponent>().Refresh()).WithSpinner().Then(new ChangeScene(SceneName.StoryLanding)).Then(new LoadSelectedStory(selected.Data.GetOne<StoryRootComponent>()));

					Finder.FindOrThrow<LandingNavigationAuthority>().SignalLeaving();
				}

				yield return CommandUtil.Execute(command);
			}
		}
	}
}
