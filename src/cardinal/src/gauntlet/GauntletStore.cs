/*
 * Runs the gauntlet store screen, where a run is bought or entered for free. Start waits behind a
 * spinner for async data, then opens the selected tournament for play in the GauntletModel and
 * fills in the description and the free-entry button. Once the tournament and session are ready,
 * Update builds a GauntletTimerMoment from server time each frame. It shows the state label and
 * countdown and sets or clears the disabled reason on the three entry buttons; a Hidden tournament
 * also sends the player to the main menu. The info and leaderboard buttons open their dialogs with
 * no progress.
 */
using solnerex.core;
using solnerex.core.asynctournament;
using solnerex.core.commands;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.gauntlet
{
    class GauntletStore : MonoBehaviour
    {
        [SerializeField] private Text sceneHeader;
        [SerializeField] private Text gauntletDescription;
        [SerializeField] private GauntletSoftCurrencyButton softCurrencyButton;
        [SerializeField] private GauntletHardCurrencyButton hardCurrencyButton;
        [SerializeField] private Button infoButton;
        [SerializeField] private Button leaderboardButton;
        [SerializeField] private Text timerLabel;
        [SerializeField] private Text timerCountdown;
        [SerializeField] private GauntletFreeButton freeButton;

        /// <summary>
        /// Null until Start finishes its wait; Update does nothing while it is null.
        /// </summary>
        private AsyncTournamentDefinition tournamentDef;

        private solnerex.core.session.SessionProvider session;
        private ISessionOptions sessionOptions;

        private AsyncTournamentLoadNumberOfPlayerRuns numberOfRuns;

        /// <summary>
        /// Same guard as on the map screen: only one main-menu change at a time.
        /// </summary>
        private ChangeScene autoExit;

        void Awake()
        {
            // Cleared so that nothing stale shows while Start is still waiting for data.
            sceneHeader.text = string.Empty;
            gauntletDescription.text = string.Empty;
            softCurrencyButton.gameObject.SetActive(false);
            hardCurrencyButton.gameObject.SetActive(false);
            freeButton.gameObject.SetActive(false);
            infoButton.onClick.AddListener(handleInfoClick);
            leaderboardButton.onClick.AddListener(handleLeaderboardClick);
        }

        /// <summary>
        /// Runs as a coroutine, so the screen keeps updating while the async data loads.
        /// </summary>
        IEnumerator Start()
        {
            solnerex.iap.store.IAPStoreFactory storeFactory = Finder.FindOrThrow<solnerex.iap.store.IAPStoreFactory>();

            AsyncTournamentsProvider tournamentsProvider = AsyncTournamentsProvider.Find();
            solnerex.core.archetypes.Archetypes archetypes = Finder.FindOrThrow<solnerex.core.archetypes.Archetypes>();
            solnerex.core.commerce.WalletProvider walletProvider = Finder.FindOrThrow<solnerex.core.commerce.WalletProvider>();

            solnerex.core.data.async.LoadAsyncData load = Finder.FindOrThrow<solnerex.core.data.async.LoadAsyncData>();

            CommandExecutor executor = Finder.FindOrThrow<CommandExecutor>();

            var Wait = new cardinal.src.ui.commands.ShowSpinnerWhileWaitingForAsyncData(load);

            // The spinner command is stepped by hand and each step is yielded, so this coroutine
            // waits exactly as long as the spinner does.
            var wait = Wait.GetEnumerator();

            System.IDisposable d;
            try
            {
                while (wait.MoveNext())
                {
                    yield return wait.Current;
                }
            }
            finally
            {
                // Disposes the enumerator when it implements IDisposable, the same cleanup a
                // foreach loop would do.
                if ((d = wait as System.IDisposable) != null)
                {
                    d.Dispose();
                }
            }

            GauntletModel gauntlet = Finder.FindOrThrow<GauntletModel>();

            // tournamentDef is assigned after these, and Update tests it first, so Update never
            // reads session or sessionOptions while they are still null.
            session = Finder.FindOrThrow<solnerex.core.session.SessionProvider>();
            sessionOptions = Finder.FindOrThrow<ISessionOptions>();

            tournamentDef = tournamentsProvider.SelectedTournament;
            gauntlet.OpenToPlay(tournamentDef);
            gauntletDescription.text = tournamentDef.Run.Description.LocalizeKey;
            // Free entry is offered only when the tournament's cost is None.
            freeButton.gameObject.SetActive(tournamentDef.Cost.None);
        }

        private void handleInfoClick()
        {
            AsyncTournamentsProvider tournamentsProvider = AsyncTournamentsProvider.Find();
            AsyncTournamentDefinition tournamentDef = tournamentsProvider.SelectedTournament;
            // The store has no run yet, so the dialog gets null progress.
            AsyncTournamentProgress progress = null;

            CommandExecutor executor = Finder.FindOrThrow<CommandExecutor>();

            executor.Execute(new ShowGauntletInfo(tournamentDef, progress));
        }

        private void handleLeaderboardClick()
        {
            AsyncTournamentsProvider tournamentsProvider = AsyncTournamentsProvider.Find();
            AsyncTournamentDefinition tournamentDef = tournamentsProvider.SelectedTournament;
            AsyncTournamentProgress progress = null;

            CommandExecutor executor = Finder.FindOrThrow<CommandExecutor>();

            executor.Execute(new ShowGauntletLeaderboard(tournamentDef, progress));
        }

        void Update()
        {
            // All three must be ready, since the timer needs the definition, server time and the
            // leaderboard buffer.
            if (tournamentDef != null
                && session.Initialized
                && sessionOptions.Initialized)
            {
                GauntletTimerMoment timerMoment = new GauntletTimerMoment(tournamentDef, session.Session.ServerTimeNow(), sessionOptions.LeaderboardBuffer);

                GauntletState state = timerMoment.State;
                solnerex.core.wargServer.WargTime? nextExpiration = timerMoment.NextExpiration;

                timerLabel.text = L.LT(getStateText(state));

                timerCountdown.text = getStateTimer(nextExpiration);

                // Closed states are checked before the run limit, so a closed tournament shows the
                // closed reason even when the run limit is also reached.
                if (state == GauntletState.EntryClosed
                    || state == GauntletState.AwaitingLeaderboards
                    || state == GauntletState.Resolved
                    || state == GauntletState.Hidden)
                {
                    softCurrencyButton.SetDisabledReason("gauntlet.disabled.reason.closed");
                    hardCurrencyButton.SetDisabledReason("gauntlet.disabled.reason.closed");
                    freeButton.SetDisabledReason("gauntlet.disabled.reason.closed");

                    if (state == GauntletState.Hidden)
                    {
                        if (autoExit == null || autoExit.Completed)
                        {
                            autoExit = new ChangeScene(SceneName.MainMenu, true, true);

                            CommandUtil.Execute(autoExit);
                        }
                    }
                }
                else if (tournamentDef.MaxRuns > 0 && tournamentDef.MaxRuns <= numberOfRuns.Runs)
                {
                    softCurrencyButton.SetDisabledReason("gauntlet.disabled.reason.maxRuns");
                    hardCurrencyButton.SetDisabledReason("gauntlet.disabled.reason.maxRuns");
                    freeButton.SetDisabledReason("gauntlet.disabled.reason.maxRuns");
                }
                else
                {
                    // A null reason clears any earlier disabled state.
                    softCurrencyButton.SetDisabledReason(null);
                    hardCurrencyButton.SetDisabledReason(null);
                    freeButton.SetDisabledReason(null);
                }
            }
        }

        /// <summary>
        /// Maps each timer state to its label key; Hidden and any unlisted state fall through to
        /// the ended text.
        /// </summary>
        private string getStateText(GauntletState state)
        {
            switch (state)
            {
                case GauntletState.Preview:
                    return L.LT("gauntlet.timer.starts_in");
                case GauntletState.Open:
                    return L.LT("gauntlet.timer.entry_closes_in");
                case GauntletState.EntryClosed:
                    return L.LT("gauntlet.timer.ends_in");
                case GauntletState.AwaitingLeaderboards:
                    return L.LT("gauntlet.timer.leaderboards_in");
                case GauntletState.Resolved:
                    return L.LT("gauntlet.timer.disappears_in");
                default:
                    return L.LT("gauntlet.timer.ended");
            }
        }

        private string getStateTimer(solnerex.core.wargServer.WargTime? nextExpiration)
        {
            // With no next expiration, the countdown is blank.
            if (nextExpiration == null)
            {
                return string.Empty;
            }

            return getTimeDisplay(nextExpiration.Value);
        }

        /// <summary>
        /// Shows days:hours:minutes, each padded to two digits and with seconds dropped; for
        /// example, 1 day 2 h 5 m 40 s gives "01:02:05". Anything under a minute, including a time
        /// already past, shows the less-than-a-minute text.
        /// </summary>
        private string getTimeDisplay(solnerex.core.wargServer.WargTime dateTime)
        {
            string dateString;

            TimeSpan timeLeft = dateTime - session.Session.ServerTimeNow();

            if (timeLeft.TotalMinutes < 1)
            {
                dateString = L.LT("gauntlet.timer.lessThanAMinute");
            }
            else
            {
                dateString = string.Format("{0}:{1}:{2}", timeLeft.Days.ToString("D2"), timeLeft.Hours.ToString("D2"), timeLeft.Minutes.ToString("D2"));
            }

            return dateString;
        }
    }
}
