/*
 * Drives the gauntlet scene's enter and exit animations and decides whether leaving the scene must
 * first run the end-of-run rewards flow. fadeIn and fadeOut share shouldDoRewardsFlow, which is
 * true once the selected tournament's run is complete and playUI has not yet shown its rewards.
 * While that holds, fadeIn raises the click shield and skips the back ribbon and settings button.
 * In the same case fadeOut hands control to playUI's reward flow instead of flying the map nodes
 * out.
 */
using cardinal.src.scenes.transitions;
using UnityEngine;
using System.Collections;
using solnerex.core.commands;
using solnerex.core;
using solnerex.core.data.providers;
using solnerex.core.attributes;
using hydra.enums;
using cardinal.src.adventure.commands;
using cardinal.src.tutorials;
using cardinal.src.tutorials.commands;
using solnerex.core.settings;
using cardinal.src.ui.commands;
using solnerex.core.localization;
using cardinal.src.rewards.commands;
using cardinal.src.rewards.data;
using cardinal.src.rewards.rendering;
using solnerex.core.tournament;
using solnerex.core.products;
using solnerex.core.achievements;
using hydra.attributes;
using cardinal.src.scenes;
using cardinal.src.adventure.adventureMap;
using solnerex.core.session;
using solnerex.core.asynctournament;
using cardinal.src.scenes.transitions.scenetransitions;
using solnerex.core.platform;

namespace cardinal.src.gauntlet
{
	internal class GauntletHandleTransition : HandleSceneTransition
	{
		[SerializeField] private GauntletMap map;
		[SerializeField] private PlatformDependentInstantiator backRibbon;
		[SerializeField] private PlatformDependentInstantiator settingsButton;
		[SerializeField] private GauntletPlayUI playUI;
		[SerializeField] private cardinal.src.scenes.transitions.SceneTransitionAnimator uiTransition;

		private AsyncTournamentsProvider asyncTournamentProvider;

		public GauntletHandleTransition()
			: base()
		{
		}

		protected override IEnumerator fadeIn()
		{
			// The provider is looked up lazily by whichever fade runs first, then reused.
			if (asyncTournamentProvider == null)
			{
				asyncTournamentProvider = AsyncTournamentsProvider.Find();
			}

			if (shouldDoRewardsFlow(asyncTournamentProvider))
			{
				Finder.FindOrThrow<SceneTransitionClickShield>().SetClickShieldStatus(true, true);
			}

			// Node fly-in is skipped with a log when the map is missing or inactive.
			if (map != null && map.gameObject != null && map.gameObject.activeInHierarchy)
			{
				ArenaNodeBase[] gauntletSetNodes = map.AllNodes;
				yield return new AdventureNodeFlyIn(gauntletSetNodes).Execute();
			}
			else
			{
				Debug.Log("Couldn't get map: " + map);
			}
			
			// Re-evaluated after the fly-in, so this check reflects playUI's state at that point.
			if(!shouldDoRewardsFlow(asyncTournamentProvider))
			{
				Debug.Log("Not doing rewards flow");
				backRibbon.Instantiate();
				settingsButton.Instantiate();
			}
		}

		private void displayTutorial(IWritableSetting<bool> setting, string locKey, bool playWithoutVO)
		{
			var tute = new ShowTutorialMessage(setting, locKey, playWithoutVO, TutorialMessageModel.TutorialCloseMethod.OK);
			tute.Execute();
		}

		protected override IEnumerator fadeOut(SceneTransitionType targetSceneType)
		{
			if (asyncTournamentProvider == null)
			{
				asyncTournamentProvider = AsyncTournamentsProvider.Find();
			}
			if (shouldDoRewardsFlow(asyncTournamentProvider))
			{
				// Runs playUI's reward flow for the selected tournament and its progress as a
				// nested coroutine on this component; the nodes are not dismissed on this path.
				yield return base.StartCoroutine(playUI.ProcessRewardFlow(asyncTournamentProvider.SelectedTournament, asyncTournamentProvider.GetTournamentProgress(asyncTournamentProvider.SelectedTournamentID), false));
			}
			else
			{
				// Steps the DismissNodes enumerator by hand, so each of its yields passes through
				// this coroutine.
				var dismissAllNodes = DismissNodes(false, targetSceneType);
				while (dismissAllNodes.MoveNext())
				{
					yield return dismissAllNodes.Current;
				}
			}
		}

		/// <summary>
		/// A run counts as ended only when a tournament is selected, its progress exists and the
		/// provider reports the run complete. For example, a completed run whose rewards playUI
		/// already showed returns false.
		/// </summary>
		private bool shouldDoRewardsFlow(AsyncTournamentsProvider asyncTournamentProvider)
		{
			bool doRewards = false;

			bool isGauntletRunEnded = false;
			if (asyncTournamentProvider.SelectedTournament != null)
			{
				var tDef = asyncTournamentProvider.SelectedTournament;
				var progress = asyncTournamentProvider.GetTournamentProgress(tDef.ID);
				if (progress != null && asyncTournamentProvider.TournamentRunIsComplete(tDef.ID))
				{
					isGauntletRunEnded = true;
				}
			}
			doRewards = doRewards || (isGauntletRunEnded && !playUI.ShownRewards);
			return doRewards;
		}

		/// <summary>
		/// Forwards each value of the animator's fade, so the caller's coroutine drives it frame by
		/// frame.
		/// </summary>
		public IEnumerator FadeUIOut()
		{
			var fadeOut = uiTransition.FadeOut(SceneTransitionType.Scroll);
			while (fadeOut.MoveNext())
			{
				yield return fadeOut.Current;
			}
		}

		public IEnumerator FadeUIIn()
		{
			var fadeIn = uiTransition.FadeIn();
			while (fadeIn.MoveNext())
			{
				yield return fadeIn.Current;
			}
		}

		/// <summary>
		/// Flies out all map nodes, or only the non-victory ones when asked, and does nothing if
		/// the map is inactive. exitForArenaMatch is true only when heading to the Playmat for a
		/// gauntlet match.
		/// </summary>
		public IEnumerator DismissNodes(bool dismissOnlyNonVictoryNodes, SceneTransitionType targetSceneType = SceneTransitionType.Scroll)
		{
			if (map.gameObject.activeInHierarchy)
			{
				ArenaNodeBase[] gauntletSetNodes = map.AllNodes;

				var match = DataProvider.Get<MatchModel>();
				bool exitForArenaMatch = targetSceneType == SceneTransitionType.Playmat && match.MatchType == MatchType.Gauntlet;
				yield return new AdventureNodeFlyOut(gauntletSetNodes, exitForArenaMatch, dismissOnlyNonVictoryNodes).Execute();
			}
		}

		public void startPvpSearch()
		{
		}

		public void stopPvpSearch()
		{
		}

		public override int FadeInLayer
		{
			get
			{
				return 2;
			}
		}

		public override int FadeOutLayer
		{
			get
			{
				return 2;
			}
		}
	}
}
