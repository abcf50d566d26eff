/*
 * Plays the adventure map scene's enter and exit animations. On fade-in it finds the adventure
 * provider on first use, flies in the nodes of each active map, and adds the back and settings
 * controls only when no rewards flow is pending. On fade-out it either runs the reward flow
 * through playUI or flies the nodes out through DismissNodes, then may show a spinner. Both
 * directions decide through shouldDoRewardsFlow, which combines the selected adventure's state
 * with playUI.ShownRewards. FadeUIOut and FadeUIIn pass the UI animator's fades through step by
 * step.
 */
using cardinal.src.adventure.adventureMap;
using cardinal.src.adventure.commands;
using cardinal.src.rewards.rendering.stingers;
using cardinal.src.tutorials.commands;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.data.providers;
using solnerex.core.platform;
using solnerex.core.settings;
using hydra.enums;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace cardinal.src.scenes.transitions
{
    public class AdventureNodesHandleTransition : HandleSceneTransition
    {
        [SerializeField]
        private ArenaMapBase[] maps;

        [SerializeField]
        private PlatformDependentInstantiator backRibbon;

        [SerializeField]
        private PlatformDependentInstantiator settingsButton;

        [SerializeField]
        private AdventurePlayUI playUI;

        [SerializeField]
        private SceneTransitionAnimator uiTransition;

        [SerializeField]
        private CanvasGroupFader playButtonCanvasGroupFader;

        private AdventureProvider adventureProvider;

        [SerializeField]
        private GameObject spinner;

        protected override IEnumerator fadeIn()
        {
            // The provider is cached in the field after the first lookup; fadeOut repeats the same
            // lookup, so either direction can run first.
            if (adventureProvider == null)
            {
                Finder.TryFind(out adventureProvider);
            }

            // Blocks clicks while the rewards flow is pending.
            if (shouldDoRewardsFlow(adventureProvider))
            {
                Finder.FindOrThrow<cardinal.src.scenes.transitions.scenetransitions.SceneTransitionClickShield>().SetClickShieldStatus(true, true);
            }

            // Nodes of each active map fly in one map after another, not in parallel.
            for (int i = 0; i < maps.Length; i++)
            {
                if (maps[i] != null && maps[i].gameObject != null && maps[i].gameObject.activeInHierarchy)
                {
                    // A PvP map also fades the play button in, and this starts before that map's
                    // nodes fly in.
                    if (maps[i] is ArenaMapPvP)
                    {
                        playButtonCanvasGroupFader.FadeTo(1f);
                    }
                    var allNodes = maps[i].AllNodes;
                    yield return CommandUtil.Execute(new AdventureNodeFlyIn(allNodes));
                }
            }

            // Back and settings controls are held back while rewards are still to be shown.
            if (!shouldDoRewardsFlow(adventureProvider))
            {
                backRibbon.Instantiate();
                settingsButton.Instantiate();
            }
        }

        private void displayTutorial(IWritableSetting<bool> setting, string locKey, bool playWithoutVO)
        {
            var command = new ShowTutorialMessage(setting, locKey, playWithoutVO, cardinal.src.tutorials.TutorialMessageModel.TutorialCloseMethod.OK);
            CommandUtil.Execute(command);
        }

        protected override IEnumerator fadeOut(SceneTransitionType targetSceneType)
        {
            if (adventureProvider == null)
            {
                Finder.TryFind(out adventureProvider);
            }

            // In the rewards state the reward flow replaces the node fly-out entirely.
            if (shouldDoRewardsFlow(adventureProvider))
            {
                // Running the reward flow as its own coroutine and yielding on it makes fadeOut
                // resume only after that whole flow has finished.
                yield return StartCoroutine(playUI.ProcessRewardFlow(adventureProvider.SelectedAdventure, false));
            }
            else
            {
                // Stepping the enumerator by hand hands each value it yields up to the caller, so
                // fadeOut waits on the same things DismissNodes waits on; targetSceneType is
                // passed on so draft-match exits are flagged.
                var dismissAllNodes = DismissNodes(false, targetSceneType);
                while (dismissAllNodes.MoveNext())
                {
                    yield return dismissAllNodes.Current;
                }

                // The spinner is only shown on low-speed quality settings.
                if (spinner != null && CardinalQualityUtil.AutoDetectSettings() <= QualitySetting.Low)
                {
                    spinner.SetActive(true);
                }
            }
        }

        /// <summary>
        /// True only when the selected adventure is in the Rewards state and playUI has not shown
        /// them yet. adventureProvider must not be null here.
        /// </summary>
        private bool shouldDoRewardsFlow(AdventureProvider adventureProvider)
        {
            var show = false;

            bool isAdventureRewardState = false;
            // With no adventure selected the state check stays false, so no rewards flow is
            // reported.
            if (adventureProvider.SelectedAdventure != null)
            {
                isAdventureRewardState = adventureProvider.SelectedAdventure.State == cardinal.adventure.AdventureModel.States.Rewards;
            }
            
            show = isAdventureRewardState && !playUI.ShownRewards;
            return show;
        }

        public IEnumerator FadeUIOut()
        {
            // Same manual stepping as in fadeOut; the UI fade-out always uses the Scroll
            // transition type, whatever scene comes next.
            IEnumerator fadeOut = uiTransition.FadeOut(SceneTransitionType.Scroll);
            while (fadeOut.MoveNext())
            {
                yield return fadeOut.Current;
            }
        }

        public IEnumerator FadeUIIn()
        {
            // The UI fade-in takes no transition type, unlike the fade-out above.
            IEnumerator fadeIn = uiTransition.FadeIn();
            while (fadeIn.MoveNext())
            {
                yield return fadeIn.Current;
            }
        }

        /// <summary>
        /// Unlike fadeIn, this does not null-check maps. The player collider is disabled before the
        /// fly-out starts.
        /// </summary>
        public IEnumerator DismissNodes(bool dismissOnlyNonVictoryNodes, SceneTransitionType targetSceneType = SceneTransitionType.Scroll)
        {
            for (int i = 0; i < maps.Length; i++)
            {
                if (maps[i].gameObject.activeInHierarchy)
                {
                    maps[i].player.GetComponent<SphereCollider>().enabled = false;
                    var allNodes = maps[i].AllNodes;

                    // The match model is read for each active map, even when the target is not a
                    // playmat and the draft check below cannot be true.
                    var match = DataProvider.Get<MatchModel>();
                    // Going to a playmat for a draft match counts as an arena exit.
                    var exitForArenaMatch = targetSceneType == SceneTransitionType.Playmat
                        && (match.MatchType == MatchType.SoloDraft || match.MatchType == MatchType.PvPDraft);
                    // Maps are dismissed one at a time, each fly-out finishing before the next
                    // map's starts.
                    yield return CommandUtil.Execute(new AdventureNodeFlyOut(allNodes, exitForArenaMatch, dismissOnlyNonVictoryNodes));
                }
            }
        }

        public void startPvpSearch()
        {
        }

        public void stopPvpSearch()
        {
        }

        public override int FadeInLayer { get { return 2; } }
        public override int FadeOutLayer { get { return 2; } }
    }
}
