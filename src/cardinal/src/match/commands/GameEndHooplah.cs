/*
 * Runs the end-of-match sequence as a coroutine. It clears cards still being presented, plays the
 * losing players' death animation, turns off the emote menu and the discard slide-out, and starts
 * the win or loss effect. It then picks the scene to leave to, changing it for async tournaments
 * and for a completed campaign under the kick-to-landing preference. A crash or an observed match
 * each take a short path to a scene change; otherwise it waits for rewards, then shows XP and PvP
 * bars, level-up fanfare, quest progress, memory freeing and rank change in that order, reports
 * campaign scenarios to AppsFlyer, and hands off to PostMatchHooplah.
 */
using System;
using System.Collections;
using cardinal.src.campaign;
using cardinal.src.campaign.data;
using cardinal.src.emotes;
using cardinal.src.match.commands.misc;
using cardinal.src.match.discard;
using cardinal.src.match.matchEnd;
using cardinal.src.match.matchEnd.Commands;
using cardinal.src.profile;
using cardinal.src.ranked;
using cardinal.src.ranked.commands;
using cardinal.src.ranked.messages;
using cardinal.src.util;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.input;
using solnerex.core.progression;
using cardinal.src.stories;
using cardinal.src.stories.data;
using solnerex.core.tournament;
using hydra.match.commands;
using solnerex.core.asynctournament;
using UnityEngine;

namespace cardinal.src.match.commands
{
    public class GameEndHooplah : Command {

        /// <summary>
        /// Supplies the outcome, losing accounts, loss reason, rewards and completed-game
        /// notification that execute reads throughout; its Ready flag gates every reward-based
        /// step.
        /// </summary>
        private readonly MatchEndModel endModel;

        /// <summary>
        /// Passed to ShowQuestProgress as the breadcrumbs to exclude when quest progress is shown
        /// after the match.
        /// </summary>
        string[] excludeQuestBreadcrumbs = new string[]{ "IgnoreGameEnd" };

        public GameEndHooplah(MatchEndModel model) {
            endModel = model;
        }
        
        /// <summary>
        /// Covers all seven present slots: the center slot, each player's left and right slot, and
        /// each player's multi-present slot.
        /// </summary>
        void clearPresentCards(HydraMatchData match) {
            // when this command occurs, there might be some cards in the process of being presented.
            // to prevent flicker from occurring, we want to clear them.
            // it isnt sensible to animate it away at this point, because things are just about to end.
            match.PresentCenter.Card = null;
            match.Player1PresentLeft.Card = null;
            match.Player1PresentRight.Card = null;
            match.Player2PresentLeft.Card = null;
            match.Player2PresentRight.Card = null;
            match.Player1MultiPresent.Card = null;
            match.Player2MultiPresent.Card = null;
        }

        protected override IEnumerator execute() {
            // Assigned by the TryFind below and stays null if no MatchEndEffects exists; every
            // later use checks for null.
            MatchEndEffects effect;
            var matchData = HydraMatchData.Find();
            var input = InputManager.Find();
            var matchModel = MatchModel.Find();

            // Clear all present cards instantly
            clearPresentCards(matchData);

            // Death animation
            var death = new PlayerDeath(endModel.LosingAccounts, endModel.LossReason);
            // Steps the death animation's enumerator inline, so nothing below runs until it
            // finishes.
            while (death.MoveNext()) {
                yield return death.Current;
            }

            // disable emote menu
            EmoteMenu emoteMenu;
            // A missing menu or slide-out is only logged; the sequence carries on without it.
            if (Finder.TryFind(out emoteMenu)){
                emoteMenu.ToggleOff();
                emoteMenu.enabled = false;
            } else {
                Debug.LogError("Failed to find emote menu.");
            }

            // close the discard slide out
            DiscardSlideoutControl discard;
            if (Finder.TryFind(out discard)){
                discard.Close();
            } else {
                Debug.LogError("Failed to find discard slide out control.");
            }

            // Stays null when no effect is found; the later wait loops treat null as already
            // finished.
            Command playEffect = null;

            // play the yay/boo effect
            bool isVictory = endModel.Outcome == MatchEndModel.Outcomes.Win;
            if (!Finder.TryFind(out effect))
            {
                Debug.LogError("Failed to find match end effects.");
            }
            if (effect != null)
            {
                // Any input press interrupts the effect. It is started with Execute instead of
                // being yielded, so it keeps running beside the rest of the sequence and only its
                // intro is awaited here.
                playEffect = effect.Play(isVictory).WithInterruptOnAction(() => input.AnyPressStarted);
                playEffect.Execute();
                while (!effect.IntroComplete)
                {
                    yield return null;
                }
            }

            // May be changed below; the observer path ignores it and always goes to the main menu.
            var nextScene = matchModel.ExitToScene;

            if (nextScene == SceneName.Gauntlet){
                // Hands the match's tournament ID to the async tournament provider so that
                // tournament is selected when the gauntlet scene opens.
                if (matchModel.TournamentID != null) {
                    var provider = AsyncTournamentsProvider.Find();
                    provider.SelectedTournamentID = matchModel.TournamentID;
                }
            }

            if (nextScene == SceneName.Campaign &&
                cardinal.preferences.Prefs.KickToLanding) {
                // edge case for the end of the campaign
                // the player is asked if they want to use kick to landing (thereby saving their server)
                // but the player being at the end of the campaign needs to override this scene change.
                var campaignComplete = CampaignProvider.Find().GetChapterByNumber(8u).Completed;
                // When that chapter is complete the player goes to the main menu instead, and the
                // kick-to-landing preference is set back to false.
                if (campaignComplete){
                    nextScene = SceneName.MainMenu;
                    cardinal.preferences.Prefs.KickToLanding.Set(false);
                }
            }

            // Server crash
            if (endModel.Outcome == MatchEndModel.Outcomes.CRASH) {                
                // The effect is skipped first, and the crash handler runs before the scene change.
                if (effect != null) {
                    effect.Skip();
                }
                yield return new HandlePlaymatServerCrash().Then(new ChangeScene(nextScene)).Execute();
            }
            // Observer
            else if (matchData.ObserverModel.IsObserving) {
                // Observers see no rewards. The sequence waits for the effect command, skips any
                // effect still running, closes the match-end animator and goes to the main menu.
                var matchEndAnimator = Finder.FindOrThrow<MatchEndAnimator>();
                yield return new While(() => playEffect != null && !playEffect.Completed)
                    .Then(x => effect != null && !effect.Completed, () => effect.Skip())
                    .Then(matchEndAnimator.CloseAndWait())
                    .Then(new ChangeScene(SceneName.MainMenu));
            }
            else {
                // Rewards may not be done loading yet -- make sure they're ready before continuing.
                while (!endModel.Ready) {
                    yield return null;
                }

                // Only asks for the rank dialog prefab early; the result is not awaited, and the
                // rank change itself is shown later by DisplayRankDelta.
                if(endModel.GameCompletedNotification.RankDelta != null){
                    CommonDialogs.Find().GetPrefabAsync((prefabs.StringStruct)"RankDialog");
                }

                Finder.FindOrThrow<MatchEndAnimator>(out MatchEndAnimator animator);

                XpProgressDisplay xpDisplay = null;
                
                // Updated to acecss new XpBar.
                xpDisplay = Finder.TryFind<XpProgressDisplay>();

                Command xpBar = null;
                
                // The XP bar is built only when experience data exists and reports a change.
                if (endModel.GameCompletedNotification.ExperienceGained != null 
                    && endModel.GameCompletedNotification.ExperienceGained.hasChanged()) {
                    xpBar = new ShowXpBarCommand(endModel.GameCompletedNotification.ExperienceGained);
                }

                Command pvpProgress = null;
                
                if (endModel.GameCompletedNotification.PvPRewardProgress != null){
                    pvpProgress = new ShowPvPRewardProgressAnimator(endModel.GameCompletedNotification.PvPRewardProgress);
                }

                Command showBar = null;

                // Both bars run in parallel when both exist, otherwise whichever one exists runs
                // alone; each can be interrupted by any press. With neither, showBar stays null
                // and the step is skipped.
                if (pvpProgress != null && xpBar != null) {
                    showBar = new ExecuteParallel(xpBar, pvpProgress).WithInterruptOnAction(() => input.AnyPressStarted);
                }
                else if (xpBar != null) {
                    showBar = xpBar.WithInterruptOnAction(() => input.AnyPressStarted);
                }
                else if (pvpProgress != null) {
                    showBar = pvpProgress.WithInterruptOnAction(() => input.AnyPressStarted);
                }

                // Play XP bar animation over time if it has changed.
                if (showBar != null) {
                    // Stepped inline, so the bars finish or are interrupted before the effect wait
                    // below.
                    foreach (var step in showBar)
                        yield return step;
                }

                // Update performing effect (maybe nothing)
                while (playEffect != null && !playEffect.Completed) { 
                    yield return null;
                }

                // Whatever remains of the effect is skipped so it is finished before the XP
                // handling starts.
                if (effect != null && !effect.Completed) {
                    effect.Skip();
                }

                // Handle XP change
                if (endModel.GameCompletedNotification.ExperienceGained != null) {
                    var experience = endModel.GameCompletedNotification.ExperienceGained;
                    // Example: previous level 4 and current level 5 count as a level-up. Equal
                    // levels do not, and then both fanfare waits below end at once.
                    bool isLevelUp = experience.Current.Level > experience.Previous.Level;
                    animator.SetLevelUp(isLevelUp);
                    if (xpDisplay != null) {
                        xpDisplay.Interrupt();
                    }

                    // Some Fanfare anim, then fade back to XP bar window
                    while (isLevelUp && !animator.LevelUpFanfarePlaying) { // wait until fanfare is shown
                        yield return null;
                    }

                    bool skipped = false;
                    // Waits for the fanfare command. The first press asks the animator to skip;
                    // the skipped flag stops Skip from being called again and also ends the hold
                    // below at once.
                    while (animator.LevelupFanfare != null && !animator.LevelupFanfare.Completed) {
                        yield return null;
                        if (input.AnyPressStarted && !skipped) {
                            skipped = true;
                            animator.Skip();
                        }
                    }

                    // Holds the level-up display for the effect's levelUpShowDuration. For
                    // example, 2.5 seconds started at time 10 waits until 12.5. Without an effect
                    // the end time is now, so there is no hold, and any press ends it early.
                    float endTime = Time.time;
                    if (effect != null) {
                        endTime += effect.levelUpShowDuration;
                    }
                    while (isLevelUp && Time.time < endTime && !skipped) {
                        yield return null;
                        if (input.AnyPressStarted) {
                            skipped = true;
                        }
                    }
                }

                // Quest progress
                ShowQuestProgress questProgress = null;

                // Runs whether or not XP changed, after the XP and level-up steps, and is stepped
                // inline until it finishes.
                questProgress = new ShowQuestProgress(excludeQuestBreadcrumbs, true);
                foreach (var step in questProgress) {
                    yield return step;
                }

                if (xpDisplay != null) {
                    xpDisplay.Interrupt();
                }

                if (questProgress != null) {
                    questProgress.CloseDialogAndWait();
                }

                // close the post-game animator
                yield return animator.CloseAndWait();

                // on low memory systems we should clear any asset bundles loaded in memory before proceeding
                // memory is highly volatile at this point since lots of materials have been loaded.
                if (Finder.FindOrThrow<MemoryWatchdog>().isMemoryMinSpecDevice()) {
                    // Only on devices the watchdog reports as minimum spec; FindOrThrow throws if
                    // no watchdog exists.
                    yield return new FreeMemoryCommand();
                }

                // if there was a rank change, go display it.
                var rankDelta = endModel.GameCompletedNotification.RankDelta;
                if (rankDelta != null) {
                    // The rank display time is the effect's rankShowDuration, or 0 when there is
                    // no effect.
                    float duration = 0f;
                    if (effect != null)
                    {
                        duration = effect.rankShowDuration;
                    }
                    yield return new DisplayRankDelta(rankDelta, null, duration);
                }

                var scenarios = Finder.FindOrThrow<Scenarios>();
                var stories = Stories.Find();
                // Both stay null unless set below; PostMatchHooplah receives whichever one was
                // played.
                ScenarioComponent playedScenario = null;
                StoryNodeComponent playedStory = null;
                // send appflyer event to track tutorial completion progress
                if (matchModel.ScenarioID != null) {
                    // Only scenarios found in the Scenarios registry are reported.
                    if (scenarios.All.TryGetValue(matchModel.ScenarioID, out ScenarioComponent scenario)) {
                        // Any exception while building or sending the event is logged and
                        // swallowed so the match end continues.
                        try {
                            if (Finder.TryFind(out CampaignProvider campaign)) {
                                var data = new System.Collections.Generic.Dictionary<string, string>();
                                data.Add("af_param_1", campaign.CampaignIndexForScenario(scenario).ToString());
                                data.Add("af_param_2", campaign.ActIndexForScenario(scenario).ToString());
                                data.Add("af_param_3", campaign.ChapterIndexForScenario(scenario).ToString());
                                data.Add("af_level", campaign.AbsoluteChapterIndex(scenario).ToString());
                                // Each index is sent as a string, and af_success is "true" only
                                // for a win.
                                data.Add("af_success", endModel.Outcome == MatchEndModel.Outcomes.Win ? "true" : "false");
                                data.Add("af_content_id", scenario.ScenarioID.ToString());
                                solnerex.core.appsflyer.AppsFlyer.trackRichEvent("af_tutorial_completion", data);
                            } else {
                                Debug.LogError($"[GameEndHooplah] Campaign provider is not found but scenario = {scenario.ScenarioID}");
                            }
                        } catch (Exception e) {
                            Debug.LogException(e);
                        }
                    }
                    // playedScenario is set only on a win; after a loss it stays null.
                    if (endModel.Outcome == MatchEndModel.Outcomes.Win) {
                        playedScenario = scenario;
                    }
                } else if(matchModel.StoryNodeID != null){
                    // A story node is looked up only when there is no scenario ID; if the node is
                    // missing, playedStory stays null.
                    stories.MapNodes.TryGetValue(matchModel.StoryNodeID, out playedStory);
                }

                // Final hand-off with the chosen scene, campaign choice, reward batches, unlocks,
                // the played scenario or story, and the replay flag; the command is interrupted on
                // disconnect.
                yield return new PostMatchHooplah
                (
                    nextScene,
                    endModel.GameCompletedNotification.CampaignChoice,
                    endModel.Rewards.Batches,
                    endModel.Rewards.UnlockRewards,
                    playedScenario,
                    playedStory,
                    isCampaignReplay: endModel.GameCompletedNotification.IsCampaignReplay
                ).InterruptOnDisconnect().Execute();
            }
        }
    }
}
