/*
 * Drives the gauntlet queue screen for the selected tournament. Start fills in the title and
 * background, shows the counters from the cached viewed state, and plays the scene intro. It then
 * animates any counter that differs from current progress, and either runs the reward flow (run
 * complete) or shows the action buttons. Each frame, Update picks the timer label and countdown
 * target from the tournament's timer state. The fields modalWasClicked and
 * shouldTransitionToRewards link ProcessRewardFlow, modalClicked and animateOutThenTransition, so
 * the claim happens once and only when requested.
 */
using cardinal.src;
using cardinal.src.data;
using cardinal.src.gauntlet;
using cardinal.src.scenes.transitions.scenetransitions;
using cardinal.src.util;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.data;
using solnerex.core.session;
using solnerex.core.wargServer;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using solnerex.core.asynctournament;

/// <summary>
/// Encapsulates the functionality of the arena when a player zones into the queue screen.
/// </summary>
public class GauntletPlayUI : MonoBehaviour {
  #region - Fields

  // UI references
  [SerializeField]
  private GameObject MaxGamesObject;
  [SerializeField]
  private cardinal.ui.AnimatedTextField MaxGamesLabel;
  [SerializeField]
  private cardinal.ui.AnimatedTextField Wins;
  [SerializeField]
  private cardinal.ui.AnimatedTextField Losses;
  [SerializeField]
  private Animator rewardLabel;
  [SerializeField]
  private Button rewardModal;
  [SerializeField]
  private GameObject viewDeckButton;
  [SerializeField]
  private GauntletHandleTransition nodeTransitions;
  [SerializeField]
  private Animator victoryAnimator;
  [SerializeField]
  private Text title;
  [SerializeField]
  private MeshRenderer backgroundImage;
  [SerializeField]
  private SubscriptionProvider countdownTimer;
  [SerializeField]
  private GameObject WinsGameObject;
  [SerializeField]
  private GameObject LossesGameObject;
  [SerializeField]
  private Text timerLabel;
  [SerializeField]
  private GauntletActionButtons actionButtons;

  // Transition variables
  [SerializeField]
  private float autoClaimSeconds = 4;
  [SerializeField]
  private float arenaCompleteStingerWaitTime = 1f;
  [SerializeField]
  private float victoryAnimatorWaitTime = 1f;
  [SerializeField]
  private float concedeDismissVictoryTokenWaitTime = 1f;
  [SerializeField]
  private string exitTriggerParameter = "Exit";
  private string rewardLabelCloseTrigger = "fadeOut";
  private string rewardClosingState = "OutroIdle";

  // Models
  [HideInInspector]
  public bool ShownRewards = false;
  private AsyncTournamentDefinition tournamentDef;
  private AsyncTournamentProgress progress;
  private SessionProvider session;
  private ISessionOptions sessionOptions;
  // The current date when to recalculate timer-based status
  private WargTime? timerTarget;
  /// <summary>
  /// Set true only by modalClicked; the auto-claim wait in ProcessRewardFlow ends as soon as it is
  /// true.
  /// </summary>
  private bool modalWasClicked;
  /// <summary>
  /// Copied from the ProcessRewardFlow argument, then read by animateOutThenTransition to decide
  /// whether to send the claim command.
  /// </summary>
  private bool shouldTransitionToRewards = true;
  #endregion

  #region - Initialization

  /// <summary>
  /// Hides the progress widgets up front, so a tournament with no progress shows none of them;
  /// Start turns them back on when progress exists.
  /// </summary>
  private void Awake() {
    MaxGamesObject.SetActive(false);
    WinsGameObject.SetActive(false);
    LossesGameObject.SetActive(false);
    viewDeckButton.SetActive(false);
    MaxGamesLabel.gameObject.SetActive(false);
  }

  /// <summary>
  /// Returning IEnumerator makes Unity run Start as a coroutine, so it can wait for the intro and
  /// the counter animations.
  /// </summary>
  private IEnumerator Start() {
    Finder.FindOrThrow(out session);
    Finder.FindOrThrow(out sessionOptions);
    var asyncTournamentProvider = AsyncTournamentsProvider.Find();
    var cache = Finder.FindOrThrow<GauntletViewedSceneCache>();

    // Get the current progress data for the selected tournament
    tournamentDef = asyncTournamentProvider.SelectedTournament;
    progress = asyncTournamentProvider.GetTournamentProgress(tournamentDef.ID);
    // A null progress counts as not complete, and the && skips asking the provider about run
    // completion.
    var isTournamentComplete = progress != null && asyncTournamentProvider.TournamentRunIsComplete(tournamentDef.ID);

    title.text = tournamentDef.Title.DisplayText;
    // Falls back to the tournament's Name when the title's display text is empty.
    if (CollectionUtil.IsEmpty(title.text)) {
      title.text = tournamentDef.Name;
    }

    if (!CollectionUtil.IsEmpty(tournamentDef.Img)) {
      // The background keeps its current material when no resource exists under this path.
      var newMaterial = Resources.Load<Material>("Gauntlet/ScrollImages/" + tournamentDef.Img);
      if (null != newMaterial) {
        backgroundImage.material = newMaterial;
      }
    }

    if (progress != null) {
      MaxGamesObject.SetActive(true);
      WinsGameObject.SetActive(true);
      LossesGameObject.SetActive(true);
      viewDeckButton.SetActive(true);
      MaxGamesLabel.gameObject.SetActive(true);

      // The state returned here feeds the counters shown before the intro, then is compared with
      // progress so only changed values animate afterwards.
      var viewedState = cache.UpdateTournamentState(tournamentDef.ID, new GauntletViewedSceneCache.TournamentState(progress));

      if (tournamentDef.Run.MaxGames > 0) {
        MaxGamesObject.SetActive(true);
        // Shows remaining games rather than games played, without animation; with MaxGames 10 and
        // 3 viewed games the label reads "7".
        MaxGamesLabel.UpdateText((tournamentDef.Run.MaxGames - viewedState.TotalGames).ToString(), false);
      } else {
        MaxGamesObject.SetActive(false);
      }

      updateCountSlashMax(Wins, viewedState.Wins, tournamentDef.Run.MaxWins, false);
      updateCountSlashMax(Losses, viewedState.Losses, tournamentDef.Run.MaxLosses, false);
      // The view-deck button appears only when deck switching is disallowed and the run is still
      // in progress.
      viewDeckButton.SetActive(!tournamentDef.Run.AllowDeckSwitching && !isTournamentComplete);
      // Waiting for the intro first makes the following counter changes visible as animations.
      yield return StartCoroutine(new ChangeSceneIntro());

      // Update max games
      if (tournamentDef.Run.MaxGames > 0
       && viewedState.TotalGames != progress.TotalGames()) {
        MaxGamesLabel.UpdateText((tournamentDef.Run.MaxGames - progress.TotalGames()).ToString(), true);
      }

      // Wins
      if (viewedState.Wins != progress.Wins) {
        updateCountSlashMax(Wins, progress.Wins, tournamentDef.Run.MaxWins, true);
      }

      // Losses
      if (viewedState.Losses != progress.Losses) {
        updateCountSlashMax(Losses, progress.Losses, tournamentDef.Run.MaxLosses, true);
      }

      // The reward flow or the action buttons start only after all three fields have stopped
      // animating.
      while (MaxGamesLabel.Animating || Wins.Animating || Losses.Animating) {
        yield return null;
      }

      if (isTournamentComplete && progress != null) {
        IEnumerator showRewards = ProcessRewardFlow(tournamentDef, progress);
        // Stepping the inner enumerator by hand runs the reward flow inside this coroutine, and
        // each yielded value, including WaitForSeconds, still goes to Unity.
        while (showRewards.MoveNext()) {
          yield return showRewards.Current;
        }
      } else {
        actionButtons.Show();
      }
    } else {
      // Clear the cache so that backing out doesn't animate the state change
      cache.UpdateTournamentState(tournamentDef.ID, default(GauntletViewedSceneCache.TournamentState));
      yield return StartCoroutine(new ChangeSceneIntro());
      actionButtons.Show();
    }
  }

  /// <summary>
  /// Rebuilds the countdown data only when the target time changes, so calling this every frame
  /// from Update does not reset the countdown.
  /// </summary>
  private void updateTimer(WargTime time) {
    if (!timerTarget.HasValue || timerTarget.Value != time) {
      timerTarget = time;
      countdownTimer.Data = new solnerex.core.data.composition.DataComposition(
          new CountdownTimerData(time));
    }
  }

  /// <summary>
  /// A max value of -1 means that the value shouldn't include a max.
  /// </summary>
  private static void updateCountSlashMax(cardinal.ui.AnimatedTextField field, int count, int max, bool animate) {
    // Any max of zero or below drops the "/max" part; count 2 with max 3 gives "2/3", and with max
    // -1 gives "2".
    if (max > 0) {
      field.UpdateText(string.Format("{0}/{1}", count, max), animate);
    } else {
      field.UpdateText(count.ToString(), animate);
    }
  }

  #endregion

  #region - Tournament Data Updates

  /// <summary>
  /// Does nothing until Start has set tournamentDef and the session is initialized. Each frame it
  /// builds a timer moment from server time and the leaderboard buffer.
  /// </summary>
  private void Update() {
    if (tournamentDef != null && session.Initialized) {
      var moment = new GauntletTimerMoment(tournamentDef, session.Session.ServerTimeNow(), sessionOptions.LeaderboardBuffer);
      switch (moment.State) {
        case GauntletState.Hidden:
          timerLabel.text = L.LT("gauntlet.timer.ended");
          updateTimer(tournamentDef.DisappearTime);
          break;
        case GauntletState.AwaitingLeaderboards:
          timerLabel.text = L.LT("gauntlet.timer.leaderboards_in");
          // The AwaitingLeaderboards and Resolved states count down to the moment's next
          // expiration rather than a fixed tournament time.
          updateTimer(moment.NextExpiration.Value);
          break;
        case GauntletState.Resolved:
          timerLabel.text = L.LT("gauntlet.timer.disappears_in");
          updateTimer(moment.NextExpiration.Value);
          break;
        // Every other state is treated as still running and counts down to ResolutionTime.
        default:
          timerLabel.text = L.LT("gauntlet.timer.ends_in");
          updateTimer(tournamentDef.ResolutionTime);
          break;
      }
    }
  }

  #endregion

  #region - End of Tournament rewards functionality.

  /// <summary>
  /// Show the rewards, and handle the clicking of the modal.
  /// </summary>
  public IEnumerator ProcessRewardFlow(AsyncTournamentDefinition currentTournament, AsyncTournamentProgress progress, bool shouldTransitionToRewards = true) {
    // Turns on the click shield so input is blocked while the UI fades and the stinger plays.
    Finder.FindOrThrow<SceneTransitionClickShield>().SetClickShieldStatus(true);
    IEnumerator fadeOutUI = nodeTransitions.FadeUIOut();
    while (fadeOutUI.MoveNext()) {
      yield return fadeOutUI.Current;
    }

    this.shouldTransitionToRewards = shouldTransitionToRewards;
    var startTime = Time.time;
    Command voiceover;
    displayGauntletCompleteStinger(currentTournament, progress, out voiceover);
    // Both conditions must pass: with a 1 s minimum and a 3 s voiceover, the loop ends after about
    // 3 s.
    while (!voiceover.Completed || Time.time < startTime + arenaCompleteStingerWaitTime) {
      yield return null;
    }

    var dismissNonVictoryNodes = nodeTransitions.DismissNodes(true);
    while (dismissNonVictoryNodes.MoveNext()) {
      yield return dismissNonVictoryNodes.Current;
    }
    // Set only after the nodes are dismissed, so ShownRewards means the reward stage has actually
    // been reached.
    ShownRewards = true;

    if (shouldTransitionToRewards) {
      Debug.Log("Transitioning to rewards");
      // Lets the player claim early; with no click, the timeout below claims anyway.
      rewardModal.onClick.AddListener(modalClicked);
      var waitStart = Time.time;
      // With the default autoClaimSeconds of 4, the flow moves on 4 s after this point even
      // without a click.
      while (!modalWasClicked && Time.time < waitStart + autoClaimSeconds) {
        yield return null;
      }
      // Safe to call after a click, because the guard in modalClicked ignores a second call.
      modalClicked();
    } else {
      // If there's a nonzero wins, wait for the victory token to slide up.
      if (progress.Wins > 0) {
        yield return new WaitForSeconds(concedeDismissVictoryTokenWaitTime);
      }
      rewardLabel.SetTrigger(rewardLabelCloseTrigger);
      // Polls animator layer 0 each frame until the close trigger has reached the closing state.
      while (!rewardLabel.GetCurrentAnimatorStateInfo(0).IsName(rewardClosingState)) {
        yield return null;
      }
      // Skips the exit animation and its wait when the victory animator is not active in the
      // hierarchy.
      if (victoryAnimator.gameObject.activeInHierarchy) {
        victoryAnimator.SetBool(exitTriggerParameter, true);
        yield return new WaitForSeconds(victoryAnimatorWaitTime);
      }
    }
  }

  /// <summary>
  /// Show the reward label and modal, and play the end-of-run voiceover.
  /// </summary>
  private void displayGauntletCompleteStinger(AsyncTournamentDefinition definition, AsyncTournamentProgress progress, out solnerex.core.commands.Command voiceover) {
    rewardLabel.gameObject.SetActive(true);
    rewardModal.gameObject.SetActive(true);
    string key;
    // Chooses the loss voiceover when losses reached MaxLosses, and the max-win voiceover in every
    // other case.
    if (progress.Losses >= definition.Run.MaxLosses) {
      key = "End_Arena_3_Losses";
    } else {
      key = "End_Arena_Max_Win";
    }
    voiceover = new PlayVoiceover(key);
    // Runs at once; ProcessRewardFlow then polls voiceover.Completed to pace the stinger.
    CommandUtil.Execute(voiceover);
  }

  /// <summary>
  /// Lets get the show on the road! Display rewards and schnazzle up the UI.
  /// </summary>
  private void modalClicked() {
    if (!modalWasClicked) {
      modalWasClicked = true;
      // Runs as its own coroutine, so ProcessRewardFlow ends without waiting for the close
      // animation or the claim.
      StartCoroutine(animateOutThenTransition());
    }
  }

  /// <summary>
  /// Animate the modals and then execute a command to transition.
  /// </summary>
  private IEnumerator animateOutThenTransition() {
    rewardLabel.SetTrigger(rewardLabelCloseTrigger);
    while (!rewardLabel.GetCurrentAnimatorStateInfo(0).IsName(rewardClosingState)) {
      yield return null;
    }

    if (victoryAnimator.gameObject.activeInHierarchy) {
      victoryAnimator.SetTrigger(exitTriggerParameter);
      yield return new WaitForSeconds(victoryAnimatorWaitTime);
    }

    // Removing the listeners stops any later click on the modal from doing anything.
    rewardModal.onClick.RemoveAllListeners();
    if (shouldTransitionToRewards) {
      Debug.Log("claiming from gauntlet play UI");
      // Uses the tournamentDef and progress fields loaded in Start, not the arguments passed to
      // ProcessRewardFlow.
      var claimCommand = new ClaimGauntletRewards(tournamentDef, progress).InterruptOnDisconnect();
      Finder.FindOrThrow<CommandExecutor>().Execute(claimCommand);
    }
  }
  #endregion
}
