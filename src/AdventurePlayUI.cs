/*
 * Drives the arena map scene for the selected draft. On start it shows the map for the draft's
 * mode and updates the win/loss counters, then plays the scene intro, any tutorial prompts and the
 * node and counter animations. After that it either runs the reward flow or plays a post-match
 * voiceover. Sub-coroutines are stepped inline with MoveNext, so each phase finishes before the
 * next begins: stinger, rank-up flip, node dismissal, victory tokens, then a modal wait with a
 * claim or a closing animation. A MatchFound session event sets a shared skip flag that cuts the
 * progress voiceover short or keeps it from starting.
 */
using System;
using System.Collections;
using cardinal.adventure;
using cardinal.adventure.commands;
using cardinal.preferences;
using cardinal.src.account;
using cardinal.src.adventure.adventureMap;
using cardinal.src.analytics;
using cardinal.src.dailyGoals;
using cardinal.src.rewards.rendering.stingers;
using cardinal.src.scenes.transitions;
using cardinal.src.scenes.transitions.scenetransitions;
using cardinal.src.util;
using solnerex.core;
using solnerex.core.account;
using solnerex.core.commands;
using solnerex.core.data.composition;
using solnerex.core.input;
using solnerex.core.matchmaking;
using solnerex.core.matchmaking.messages.outgoing;
using solnerex.core.session;
using hydra.enums;
using solnerex.core.matchmaking.messages.incoming;

using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;


public class AdventurePlayUI : MonoBehaviour
{
    [SerializeField]
    private ArenaMapBase soloMap;
    [SerializeField]
    private ArenaMapBase pvpMap;
    [SerializeField]
    private ArenaMapBase chaosMap;
    [SerializeField]
    private WinLossCounterAnimator winLossCounter;
    [SerializeField]
    private Animator rewardLabel;
    [SerializeField]
    private Button rewardModal;
    [SerializeField]
    private GameObject viewDeckButton;
    [SerializeField]
    private ConfigureArenaMapVictoryTokens pveVictoryTokens;
    [SerializeField]
    private ConfigureArenaMapVictoryTokens pvpVictoryTokens;
    [SerializeField]
    private ConfigureArenaMapVictoryTokens chaosVictoryTokens;
    [SerializeField]
    private AdventureNodesHandleTransition nodeTransitions;
    [SerializeField]
    private Animator victoryAnimator;
    /// <summary>
    /// Set true once the reward flow has finished showing victory tokens; nothing in this class
    /// resets it.
    /// </summary>
    public bool ShownRewards;
    /// <summary>
    /// Animator trigger that closes the reward label; the closing coroutines then poll layer 0
    /// until it reaches rewardClosingState.
    /// </summary>
    private string rewardLabelCloseTrigger = "fadeOut";
    private string rewardClosingState = "OutroIdle";
    /// <summary>
    /// Set by the first MatchFound event; once true, playPostMatchVO starts no voiceover.
    /// </summary>
    private bool skip;
    /// <summary>
    /// Kept so a later MatchFound can skip the voiceover already playing; null until
    /// playPostMatchVO starts one.
    /// </summary>
    private PlayVoiceover progressVO;

    /// <summary>
    /// Seconds the reward modal waits for a click before it claims on its own.
    /// </summary>
    [SerializeField]
    private float autoClaimSeconds = 4;
    /// <summary>
    /// Minimum time the completion stinger stays up, counted from the end of the UI fade-out, even
    /// if its voiceover ends sooner.
    /// </summary>
    [SerializeField]
    private float arenaCompleteStingerWaitTime = 1;
    [SerializeField]
    private float victoryAnimatorWaitTime = 1;
    [SerializeField]
    private float concedeDismissVictoryTokenWaitTime = 1;
    [SerializeField]
    private string exitTriggerParameter = "Exit";
    /// <summary>
    /// Copied from the ProcessRewardFlow argument so animateOutThenTransition, which starts later,
    /// knows whether to claim.
    /// </summary>
    private bool shouldTransitionToRewards = true;
    /// <summary>
    /// Set by the first click or by the timeout, so the close-and-claim sequence starts only once.
    /// </summary>
    private bool modalWasClicked = false;

    //When a player has had a winning streak of different arenas, they will have different threshold requirements for ranking up
    private int minWinsForLowLevelSoloRankUp = 7;
    private int minWinsForHighLevelSoloRankUp = 9;
    private int minWinsForLowLevelVersusRankUp = 7;
    private int minWinsForHighLevelVersusRankUp = 7;

    /// <summary>
    /// Any mode other than Chaos, Quest or Conquest yields null.
    /// </summary>
    private ArenaMapBase getMap(AdventureModes mode) {
        ArenaMapBase map = null;
        switch (mode) {
            case AdventureModes.Chaos: map = chaosMap; break;
            case AdventureModes.Quest: map = soloMap; break;
            case AdventureModes.Conquest: map = pvpMap; break;
        }
        return map;
    }
    /// <summary>
    /// Shows only the mode's map and hides the rest; e.g. Conquest activates pvpMap and disables
    /// soloMap and chaosMap. updateMap skips any map that is unassigned.
    /// </summary>
    private ArenaMapBase updateActiveMap(AdventureModes mode) {
        var map = getMap(mode);
        updateMap(chaosMap, map);
        updateMap(soloMap, map);
        updateMap(pvpMap, map);
        return map;
    }
    private void updateMap(ArenaMapBase map, ArenaMapBase activeMap) {
        if (map != null) {
            map.gameObject.SetActive(map == activeMap);
        }
    }

    /// <summary>
    /// Runs as a Unity coroutine. Its steps are advanced by hand so that the intro, tutorials,
    /// animations and rewards run strictly one after another inside this single coroutine.
    /// </summary>
    private IEnumerator Start() {
        // Subscribing first lets a match found during any later step still skip the progress
        // voiceover.
        Finder.FindOrThrow<SessionProvider>().AddListener<MatchFound>(skipProgressVO);
        var adventureProvider = Finder.FindOrThrow<AdventureProvider>();
        var sceneChangeTracker = Finder.FindOrThrow<ArenaViewedSceneCache>();
        var currentDraft = adventureProvider.SelectedAdventure;
        var model = currentDraft.Map;
        var draftChange = sceneChangeTracker.GetLastDraftResult();

        // NONE means no match result since the last view. The map then gets -1 as its changed
        // node, so no node is returned for animation and no post-match voiceover plays.
        var didChange = draftChange != ArenaViewedSceneCache.Result.NONE;
        var isReward = currentDraft.State == AdventureModel.States.Rewards;
        var selectedMap = updateActiveMap(currentDraft.Mode);
        var animatedNode = selectedMap.UpdateMap(model, didChange ? sceneChangeTracker.LastPlayedDraftNode : -1);

        winLossCounter.UpdateCounters(currentDraft.Wins, currentDraft.Losses, didChange, draftChange, isReward);
        // View Deck is hidden once the draft has reached the rewards state.
        viewDeckButton.SetActive(!isReward);

        yield return StartCoroutine(new ChangeSceneIntro());
        var tutorialMessaging = showTutorialMessaging(adventureProvider, currentDraft);
        while (tutorialMessaging.MoveNext()) {
            yield return tutorialMessaging.Current;
        }
        var animateEffects = animateChanges(animatedNode);
        while (animateEffects.MoveNext()) {
            yield return animateEffects.Current;
        }

        // The rewards state takes the reward flow; otherwise the voiceover reflects the last win
        // or loss.
        if (isReward) {
            var processRewards = ProcessRewardFlow(adventureProvider.SelectedAdventure);
            while (processRewards.MoveNext()) {
                yield return processRewards.Current;
            }
        }
        else {
            playPostMatchVO(draftChange, currentDraft.Mode);
        }
    }

    /// <summary>
    /// When shouldTransitionToRewards is false, no claim is made: the label and victory animation
    /// are closed here instead, after a pause if there were wins.
    /// </summary>
    public IEnumerator ProcessRewardFlow(AdventureModel currentDraft, bool shouldTransitionToRewards = true)
    {
        // Raises the scene click shield for the length of the sequence.
        Finder.FindOrThrow<SceneTransitionClickShield>().SetClickShieldStatus(true);
        var fadeOutUI = nodeTransitions.FadeUIOut();
        while (fadeOutUI.MoveNext()) {
            yield return fadeOutUI.Current;
        }
        this.shouldTransitionToRewards = shouldTransitionToRewards;

        // The start time is taken after the fade, so the stinger minimum counts from this point.
        var startTime = Time.time;
        solnerex.core.commands.Command voiceover;
        displayArenaCompleteStinger(currentDraft, out voiceover);

        //Wait until arena complete stinger voiceover completes AND the stinger wait time has passed since transition started
        while ((!voiceover.Completed) || (Time.time < (startTime + arenaCompleteStingerWaitTime))) {
            yield return null;
        }

        yield return new ExpectNewPlayerQuest("SoloArena", true);
        var showLevelUpTokenFlipEnum = showLevelUpTokenFlip(currentDraft);
        while (showLevelUpTokenFlipEnum.MoveNext()) {
            yield return showLevelUpTokenFlipEnum.Current;
        }
        // Clears the remaining map nodes with a scroll transition before the victory tokens are
        // shown.
        var dismissNonVictoryNodes = nodeTransitions.DismissNodes(true, SceneTransitionType.Scroll);
        while (dismissNonVictoryNodes.MoveNext()) {
            yield return dismissNonVictoryNodes.Current;
        }
        var showWins = showArenaWins(currentDraft);
        while (showWins.MoveNext()) {
            yield return showWins.Current;
        }

        ShownRewards = true;

        // Waits up to autoClaimSeconds for a click; with the default of 4, no click means closing
        // starts 4 s after the tokens. The modalClicked call after the loop does nothing if a
        // click already ran it, because of the modalWasClicked guard.
        if (shouldTransitionToRewards)
        {
            Debug.Log("Transitioning to rewards");
            rewardModal.onClick.AddListener(modalClicked);
            var waitStart = Time.time;
            while (!modalWasClicked && Time.time < waitStart + autoClaimSeconds) {
                yield return null;
            }
            modalClicked();
            //Once the Modal has been clicked, it will claim the rewards and show the Rewards UI
        }
        else {
            // The pause applies only when there are wins, because showArenaWins shows no tokens at
            // zero wins.
            if (currentDraft.Wins > 0) {
                yield return new WaitForSeconds(concedeDismissVictoryTokenWaitTime);
            }
            rewardLabel.SetTrigger(rewardLabelCloseTrigger);
            // Polls every frame until layer 0 reaches the closing state.
            while (!rewardLabel.GetCurrentAnimatorStateInfo(0).IsName(rewardClosingState)) {
                yield return null;
            }
            // The victory animator exits only while its object is active; this path sets a bool,
            // while animateOutThenTransition fires a trigger with the same parameter name.
            if (victoryAnimator.gameObject.activeInHierarchy) {
                victoryAnimator.SetBool(exitTriggerParameter, true);
                yield return new WaitForSeconds(victoryAnimatorWaitTime);
            }
        }
    }

    /// <summary>
    /// The win threshold depends on mode and on whether the current rank is below Silver; for
    /// example a PvE player at Brawler or above needs 9 wins. A GrandChampion rank never animates a
    /// rank-up.
    /// </summary>
    private IEnumerator showLevelUpTokenFlip(AdventureModel currentDraft) {
        var wins = currentDraft.Wins;
        var isPvE = currentDraft.Mode == AdventureModes.Quest;
        var data = Finder.FindOrThrow<AccountProvider>().Account.GetOne<ArenaTierData>();
        // Quest uses the PvE rank; Conquest and Chaos both use the PvP rank and the versus
        // thresholds.
        var rank = isPvE ? data.PvERank : data.PvPRank;

        // Example: a Conquest draft with 7 wins at a rank below Brawler meets the 7-win threshold
        // and animates, provided the rank is below GrandChampion.
        var requiredWinsForUpgrade = 0;
        if (isPvE) requiredWinsForUpgrade = rank < ArenaTiers.Brawler ? minWinsForLowLevelSoloRankUp : minWinsForHighLevelSoloRankUp;
        else requiredWinsForUpgrade = rank < ArenaTiers.Brawler ? minWinsForLowLevelVersusRankUp : minWinsForHighLevelVersusRankUp;

        if (wins >= requiredWinsForUpgrade && rank < ArenaTiers.GrandChampion) {
            yield return StartCoroutine(getMap(currentDraft.Mode).AnimateRankUp());
        }
    }

    /// <summary>
    /// Shows the reward label and modal and starts an end-of-arena voiceover. A resigned draft gets
    /// a Noop instead, so the caller's wait then depends mainly on the stinger timer.
    /// </summary>
    private void displayArenaCompleteStinger(AdventureModel currentDraft, out solnerex.core.commands.Command voiceover)
    {
        rewardLabel.gameObject.SetActive(true);
        rewardModal.gameObject.SetActive(true);
        if (!currentDraft.Resigned) {
            var voiceoverName = "";
            // Exactly 3 losses picks the loss line; any other count takes the win line, e.g.
            // Conquest with 1 loss plays End_Arena_Max_Win.
            if (currentDraft.Losses == 3) {
                switch (currentDraft.Mode) {
                    case AdventureModes.Chaos: voiceoverName = "Chaos_End_Arena_3_Losses"; break;
                    default: voiceoverName = "End_Arena_3_Losses"; break;
                }
            }
            else {
                switch (currentDraft.Mode) {
                    case AdventureModes.Quest: voiceoverName = "End_Arena_Defeat_Boss"; break;
                    case AdventureModes.Chaos: voiceoverName = "Chaos_End_Arena_Max_Win"; break;
                    default: voiceoverName = "End_Arena_Max_Win"; break;
                }
            }
            voiceover = new PlayVoiceover(voiceoverName);
        }
        else {
            voiceover = new Noop();
        }

        CommandUtil.Execute(voiceover);
    }

    private IEnumerator showArenaWins(AdventureModel currentDraft)
    {
        if (currentDraft.Wins > 0)
        {
            yield return showVictoryTokens(currentDraft.Mode);
        }
    }
    /// <summary>
    /// An unexpected mode throws ArgumentException here, whereas getMap returns null.
    /// </summary>
    private IEnumerator showVictoryTokens(AdventureModes mode) {
        switch (mode) {
            case AdventureModes.Conquest: return pvpVictoryTokens.ShowVictoryTokens();
            case AdventureModes.Quest: return pveVictoryTokens.ShowVictoryTokens();
            case AdventureModes.Chaos: return chaosVictoryTokens.ShowVictoryTokens();
            default: throw new ArgumentException("Mode not expected: " + mode);
        }
    }

    /// <summary>
    /// Shows at most two prompts, and only in Quest mode: first the initial map tutorial, then
    /// either the first-loss or the first-win prompt. The loss prompt wins when both apply. Each
    /// prompt is awaited until ShowingTutorial clears.
    /// </summary>
    private IEnumerator showTutorialMessaging(AdventureProvider provider, AdventureModel draft)
    {
        var onboardingController = Finder.FindOrThrow<ArenaOnboardingController>();
        if (provider.SelectedMode == AdventureModes.Quest && provider.SelectedMode != null && Prefs.ShowAdventurePVEMapTutorial)
        {
            onboardingController.ShowArenaTutorial(Prefs.ShowAdventurePVEMapTutorial, "tutorial.adventure.initialPve");
            while (onboardingController.ShowingTutorial)
            {
                yield return null;
            }
        }
        // The loss and win prompts need a draft that has a PlayingModel.
        if (draft != null && draft.PlayingModel != null)
        {
            if (provider.SelectedMode == AdventureModes.Quest && provider.SelectedMode != null && Prefs.ShowPVELossTutorial && draft.Losses > 0)
            {
                onboardingController.ShowArenaTutorial(Prefs.ShowPVELossTutorial, "tutorial.adventure.firstPveLoss");
                while (onboardingController.ShowingTutorial)
                {
                    yield return null;
                }
            }
            else if (provider.SelectedMode == AdventureModes.Quest && provider.SelectedMode != null && Prefs.ShowPVEWinTutorial && draft.Wins > 0)
            {
                onboardingController.ShowArenaTutorial(Prefs.ShowPVEWinTutorial, "tutorial.adventure.firstPveWin");
                while (onboardingController.ShowingTutorial)
                {
                    yield return null;
                }
            }
        }
    }

    /// <summary>
    /// Plays the changed node's animation first, or none when no node changed, then the win/loss
    /// counters, polling Animating each frame.
    /// </summary>
    private IEnumerator animateChanges(ArenaNodeBase node)
    {
        if (node != null)
        {
            var animateNode = node.AnimateNodeChanges();
            while (animateNode.MoveNext())
            {
                yield return animateNode.Current;
            }
        }

        winLossCounter.AnimateCounterChanges();
        while (winLossCounter.Animating)
        {
            yield return null;
        }
    }

    /// <summary>
    /// Acts only on the first MatchFound. It skips a voiceover already playing; one not yet started
    /// is prevented because playPostMatchVO checks skip.
    /// </summary>
    private void skipProgressVO() {
        if (!skip) {
            skip = true;
            if (progressVO != null) {
                progressVO.Skip();
            }
        }
    }

    private void playPostMatchVO(ArenaViewedSceneCache.Result matchResult, AdventureModes mode) {
        var voName = string.Empty;
        
        if (matchResult != ArenaViewedSceneCache.Result.NONE && !skip)
        {
            // Example: a Win in Chaos builds Chaos_Progress_Screen_Win; a Loss in another mode
            // builds Progress_Screen_Loss.
            voName = "Progress_Screen_" + (matchResult == ArenaViewedSceneCache.Result.Win ? "Win" : "Loss");
            if (mode == AdventureModes.Chaos) {
                voName = "Chaos_" + voName;
            }
            progressVO = new PlayVoiceover(voName);
            Finder.FindOrThrow<CommandExecutor>().Execute(progressVO);
        }
    }

    /// <summary>
    /// Serves as both the modal's click listener and the auto-claim timeout. The flag makes the
    /// close-and-claim coroutine start only once.
    /// </summary>
    private void modalClicked()
    {
        if (!modalWasClicked) {
            modalWasClicked = true;
            StartCoroutine(animateOutThenTransition());
        }
    }
    private IEnumerator animateOutThenTransition() {
        rewardLabel.SetTrigger(rewardLabelCloseTrigger);
        while (!rewardLabel.GetCurrentAnimatorStateInfo(0).IsName(rewardClosingState)) {
            yield return null;
        }
        if (victoryAnimator.gameObject.activeInHierarchy) {
            victoryAnimator.SetTrigger(exitTriggerParameter);
            yield return new WaitForSeconds(victoryAnimatorWaitTime);
        }
        // Listeners are dropped only after the close animation has finished.
        rewardModal.onClick.RemoveAllListeners();
        if (shouldTransitionToRewards) {
            Debug.Log("claiming from adventure play UI");
            // The adventure is looked up again at claim time rather than taken from
            // ProcessRewardFlow's argument.
            Finder.FindOrThrow<CommandExecutor>().Execute(new ClaimRewards(AdventureProvider.Find().SelectedAdventure).InterruptOnDisconnect());
        }
    }
}
