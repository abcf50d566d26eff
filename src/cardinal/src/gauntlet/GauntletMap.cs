/*
 * Drives the gauntlet map screen, where a joined run is played, cancelled or claimed. A play click
 * runs PlayGauntletGame, whose callbacks either start the queue through startLookingForAMatch or
 * hide the tips again. startLookingForAMatch sets playClicked and starts exitPlayerOnMatchFound,
 * which polls MatchmakingProvider.Current each frame and then either moves both nodes out on a
 * found match or calls handleCancelClick. playClicked is the state the coroutine and handlers
 * share: clearing it in handleCancelClick ends a running wait loop on its next frame. Update
 * watches the selected tournament and, once it is Hidden, cancels any queue and heads to the main
 * menu.
 */
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.data.providers;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using cardinal.src.adventure.adventureMap;
using cardinal.src.util;
using solnerex.core.wargServer;
using solnerex.core.matchmaking;
using solnerex.core.asynctournament.commands;

namespace cardinal.src.gauntlet
{
    class GauntletMap : MonoBehaviour
    {
        [SerializeField] private Button playButton;
        [SerializeField] private Button cancelButton;
        [SerializeField] private Button claimButton;
        [SerializeField] ArenaNodeBase pvpOpponentNode;
        /// <summary>
        /// Used once in Start to create the queue tips object, which toggleQueueTips then shows and
        /// hides.
        /// </summary>
        [SerializeField] solnerex.core.platform.PlatformDependentInstantiator queueTipsInstantiator;
        [SerializeField] GameObject backButtonInstantiator;
        [SerializeField] GameObject settingsButtonInstantiator;
        [SerializeField] Button rewardButton;
        [SerializeField] Button leaderboardButton;

        [SerializeField] ArenaNodeBase playerNode;

        private Selectable _settingsButton;
        /// <summary>
        /// Looks up the first Selectable under the instantiator object and caches it; Unity's
        /// overloaded null check means a destroyed cached button is looked up again.
        /// </summary>
        private Selectable settingsButton
        {
            get
            {
                if (_settingsButton == null)
                {
                    _settingsButton = settingsButtonInstantiator.GetComponentInChildren<Selectable>();
                }

                return _settingsButton;
            }
        }

        private Selectable _backButton;
        /// <summary>
        /// Resolved lazily like settingsButton, and locked and unlocked together with it around a
        /// queue.
        /// </summary>
        private Selectable backButton
        {
            get
            {
                if (_backButton == null)
                {
                    _backButton = backButtonInstantiator.GetComponentInChildren<Selectable>();
                }

                return _backButton;
            }
        }

        /// <summary>
        /// Set in Start, which Unity runs before the first Update; Update and every click handler
        /// read SelectedTournament through it.
        /// </summary>
        private solnerex.core.asynctournament.AsyncTournamentsProvider tournamentProvider;
        private GameObject queueTips;

        private solnerex.core.session.SessionProvider session;
        private HydraSessionOptions sessionOptions;

        /// <summary>
        /// Holds the scene change Update last issued, so that a second one is not queued while the
        /// first is still running.
        /// </summary>
        private ChangeScene autoExit;
        /// <summary>
        /// True from the start of a queue until handleCancelClick; both the coroutine's wait loops
        /// test it every frame.
        /// </summary>
        private bool playClicked;

        public ArenaNodeBase[] AllNodes
        {
            // Builds a new two-element array on each call, player node first.
            get { return new ArenaNodeBase[] { playerNode, pvpOpponentNode }; }
        }

        void Awake()
        {
            playButton.onClick.AddListener(handlePlayClick);
            cancelButton.onClick.AddListener(handleCancelClick);
            claimButton.onClick.AddListener(handleClaimClick);

            rewardButton.onClick.AddListener(handleRewardClick);
            leaderboardButton.onClick.AddListener(handleLeaderboardClick);
            // Hidden by default; Start shows it only when a tournament is selected and it has a
            // leaderboard.
            leaderboardButton.gameObject.SetActive(false);
        }

        void Start()
        {
            Finder.FindOrThrow(out tournamentProvider);
            Finder.FindOrThrow(out session);
            Finder.FindOrThrow(out sessionOptions);
            // Created once and kept inactive until matchmaking reports QUEUED.
            queueTips = queueTipsInstantiator.Instantiate();
            queueTips.SetActive(false);
            queueTips.GetComponentInChildren<cardinal.src.versus.UI.TipRotator>().TipType = cardinal.src.versus.UI.TipRotator.QueueTipType.VersusArena;

            solnerex.core.asynctournament.AsyncTournamentDefinition tournamentDef = tournamentProvider.SelectedTournament;
            if (tournamentDef != null)
            {
                leaderboardButton.gameObject.SetActive(tournamentDef.HasLeaderboard());
            }
        }

        void Update()
        {
            // Checked every frame, so a tournament that turns Hidden while the screen is open is
            // acted on straight away.
            if (tournamentProvider.GetTournamentState(tournamentProvider.SelectedTournamentID) == solnerex.core.asynctournament.States.Hidden)
            {
                // The queue is cancelled first, so the matchmaking request is withdrawn before the
                // scene change starts.
                if (playClicked)
                {
                    handleCancelClick();
                }

                // For example, frame 1 creates the ChangeScene, and later frames skip this block
                // until it reports Completed.
                if (autoExit == null || autoExit.Completed)
                {
                    autoExit = new ChangeScene(SceneName.MainMenu, true, true);

                    CommandUtil.Execute(autoExit);
                }
            }
        }

        protected void handlePlayClick()
        {
            solnerex.core.asynctournament.AsyncTournamentDefinition tournamentDef = tournamentProvider.SelectedTournament;
            solnerex.core.asynctournament.AsyncTournamentProgress progress = tournamentProvider.GetTournamentProgress(tournamentDef.ID);

            // Disables the reward and leaderboard buttons before the deck selector opens; the tips
            // themselves appear only once a request is QUEUED.
            toggleQueueTips(true);

            // startLookingForAMatch runs after a match request; handleDeckSelectCanceled runs when
            // no deck is picked.
            CommandUtil.Execute(new PlayGauntletGame(tournamentDef, progress, startLookingForAMatch, handleDeckSelectCanceled));
        }

        private void handleClaimClick()
        {
            solnerex.core.asynctournament.AsyncTournamentDefinition tournamentDef = tournamentProvider.SelectedTournament;
            solnerex.core.asynctournament.AsyncTournamentProgress progress = tournamentProvider.GetTournamentProgress(tournamentDef.ID);

            // Run prizes are claimed when progress exists and the run has prizes; every other case
            // claims leaderboard rewards for the selected tournament.
            if (progress != null && tournamentDef.Run.HasPrizes())
            {
                CommandUtil.Execute(new ClaimGauntletRewards(tournamentDef, progress, false).InterruptOnDisconnect());
            }
            else
            {
                CommandUtil.Execute(new ClaimLeaderboardRewards(tournamentProvider.SelectedTournament).InterruptOnDisconnect());
            }
        }

        protected void startLookingForAMatch()
        {
            playClicked = true;

            // Back and settings stay locked for the whole queue; handleCancelClick is the only
            // place here that unlocks them.
            backButton.interactable = false;
            settingsButton.interactable = false;

            // Started after playClicked is set, because the coroutine stops at once when the flag
            // is false.
            StartCoroutine(exitPlayerOnMatchFound());

            pvpOpponentNode.SetOpponentNumber(8);
            pvpOpponentNode.UpdateSelection(true);
        }

        private void handleDeckSelectCanceled()
        {
            toggleQueueTips(false);
        }

        protected void handleRewardClick()
        {
            solnerex.core.asynctournament.AsyncTournamentDefinition tournamentDef = tournamentProvider.SelectedTournament;
            solnerex.core.asynctournament.AsyncTournamentProgress progress = tournamentProvider.GetTournamentProgress(tournamentDef.ID);

            CommandExecutor executor = Finder.FindOrThrow<CommandExecutor>();

            executor.Execute(new ShowGauntletInfo(tournamentDef, progress));
        }

        protected void handleLeaderboardClick()
        {
            solnerex.core.asynctournament.AsyncTournamentDefinition tournamentDef = tournamentProvider.SelectedTournament;
            solnerex.core.asynctournament.AsyncTournamentProgress progress = tournamentProvider.GetTournamentProgress(tournamentDef.ID);

            CommandExecutor executor = Finder.FindOrThrow<CommandExecutor>();

            executor.Execute(new ShowGauntletLeaderboard(tournamentDef, progress));
        }

        IEnumerator exitPlayerOnMatchFound()
        {
            // Captured once, so every timer check in the loop uses the same definition.
            solnerex.core.asynctournament.AsyncTournamentDefinition currentTournament = tournamentProvider.SelectedTournament;

            MatchmakingProvider matching = DataProvider.Get<MatchmakingProvider>();

            // Waits while queued until the provider has registered a current request; a cancel in
            // the meantime ends this run of the coroutine.
            while (playClicked && matching.Current == null)
            {
                yield return null;
            }

            if (!playClicked)
            {
                yield break;
            }

            // Captured once; the loop below reads Status from this object each frame.
            State state = matching.Current;

            // Found, Canceled, Error and Decline end the wait; any other status keeps polling.
            while (state.Status != Statuses.Found
                && state.Status != Statuses.Canceled
                && state.Status != Statuses.Error
                && state.Status != Statuses.Decline)
            {
                yield return null;

                if (!playClicked)
                {
                    yield break;
                }

                // Rebuilt every frame from server time and the leaderboard buffer, so the loop
                // stops once the run's timer reaches Resolved or AwaitingLeaderboards.
                GauntletTimerMoment timerMoment = new GauntletTimerMoment(currentTournament, session.Session.ServerTimeNow(), sessionOptions.LeaderboardBuffer);
                GauntletState gauntletState = timerMoment.State;

                // Breaking out with a status that is not Found leads into the cancel path below.
                if (gauntletState == GauntletState.Resolved || gauntletState == GauntletState.AwaitingLeaderboards)
                {
                    break;
                }
            }

            // Any result other than a match resets the screen; a queue the server closed (Canceled) also sends the
            // player to the main menu.
            if (state.Status != Statuses.Found)
            {
                handleCancelClick();

                if (state.Status == Statuses.Canceled)
                {
                    yield return CommandUtil.Execute(new ChangeScene(SceneName.MainMenu, true, true));
                }

                yield break;
            }
            // Only a Found match gets here; the click shield is turned on before the nodes start
            // their exit.
            Finder.FindOrThrow<cardinal.src.scenes.transitions.scenetransitions.SceneTransitionClickShield>().SetClickShieldStatus(true, false);

            toggleQueueTips(false);
            
            solnerex.core.asynctournament.AsyncTournamentProgress progress = tournamentProvider.GetTournamentProgress(currentTournament.ID);

            // The opponent node exits first, and the player node is then selected and exits.
            pvpOpponentNode.Exit(true);

            playerNode.SetOpponentNumber(9);
            playerNode.UpdateSelection(true);
            playerNode.Exit(true);
        }

        /// <summary>
        /// Called by the cancel button, by Update when the tournament is Hidden, and by the
        /// coroutine on any outcome other than a match. Clearing playClicked stops a running wait
        /// loop on its next frame. The request is cancelled only while it is still QUEUED, so a
        /// request in any other status is left to the provider.
        /// </summary>
        private void handleCancelClick()
        {
            toggleQueueTips(false);

            playClicked = false;

            MatchmakingProvider provider = DataProvider.Get<MatchmakingProvider>();

            if (provider.Current != null && provider.Current.Status == Statuses.QUEUED)
            {
                provider.CancelRequest();
            }

            backButton.interactable = true;
            settingsButton.interactable = true;

            pvpOpponentNode.SetOpponentNumber(8);
            pvpOpponentNode.UpdateSelection(false);
        }

        /// <summary>
        /// The reward and leaderboard buttons are only usable while the tips are hidden; hiding is
        /// immediate, showing is deferred.
        /// </summary>
        private void toggleQueueTips(bool display)
        {
            rewardButton.interactable = !display;
            leaderboardButton.interactable = !display;

            if (display)
            {
                StartCoroutine(waitForMatchEnteredThenShowTips());
            }
            else
            {
                queueTips.SetActive(false);
            }
        }

        /// <summary>
        /// Polls every frame until the provider has a current request whose status is QUEUED, then
        /// shows the tips; a request in any other status keeps them hidden.
        /// </summary>
        IEnumerator waitForMatchEnteredThenShowTips()
        {
            MatchmakingProvider matchmaking = DataProvider.Get<MatchmakingProvider>();

            while (matchmaking.Current == null || matchmaking.Current.Status != Statuses.QUEUED)
            {
                yield return null;
            }

            queueTips.SetActive(true);
        }
    }
}
