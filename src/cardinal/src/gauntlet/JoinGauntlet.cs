/*
 * Sends a join request for an async tournament and waits for the server's reply. execute shows a
 * spinner, registers three session listeners, writes JoinAsyncTournament with the currency as a
 * string, and spins until a handler clears waiting. The handlers also set status, Success and
 * FailReason. Once the listeners are removed and the spinner has closed, a failure shows a
 * purchase error built from Status(), and a success changes to the Gauntlet scene.
 */
using solnerex.core;
using solnerex.core.asynctournament;
using solnerex.core.commands;
using solnerex.core.data.async;
using solnerex.core.deck;
using solnerex.core.localization;
using solnerex.core.session;
using solnerex.core.tournament;
using System.Collections;

namespace cardinal.src.gauntlet
{
    class JoinGauntlet : Command
    {
        /// <summary>
        /// An int that is sent to the server as its decimal string.
        /// </summary>
        private readonly int currencyName;
        private readonly TournamentID tournamentID;
        private readonly DeckID deckID;

        /// <summary>
        /// Cleared by whichever of the three handlers fires.
        /// </summary>
        private bool waiting;

        private ErrorInfo status;
        public ErrorInfo Status() { return status; }

        public LocalizedString FailReason { get; private set; }

        public bool Success { get; private set; }

        public JoinGauntlet(int currencyName, TournamentID tID, DeckID deckID = null)
        {
            this.currencyName = currencyName;
            tournamentID = tID;
            this.deckID = deckID;
        }

        protected override IEnumerator execute()
        {
            CommandExecutor executor = Finder.FindOrThrow<CommandExecutor>();
            {
                SessionProvider sessionProvider = SessionProvider.Find();
                {
                    var showWaiting = new cardinal.src.ui.commands.ShowSpinner(0f);
                    executor.Execute(showWaiting);

                    // Reset so that a run ends as a failure unless the joined handler fires.
                    Success = false;

                    // The listeners are registered before the request is written, so the reply has
                    // a handler waiting for it.
                    sessionProvider.AddListener<JoinAsyncTournamentError>(handleJoinError);
                    sessionProvider.AddListener<SessionProvider.Disconnected>(handleDisconnect);

                    sessionProvider.AddListener<AsyncTournamentJoined>(handleJoined);

                    sessionProvider.Write(new solnerex.core.asynctournament.commands.JoinAsyncTournament(tournamentID, currencyName.ToString(), deckID));

                    waiting = true;
                    while (waiting)
                    {
                        yield return null;
                    }


                    // Removed after the wait, so that later events can't change this command's
                    // result.
                    sessionProvider.RemoveListener<JoinAsyncTournamentError>(handleJoinError);
                    sessionProvider.RemoveListener<SessionProvider.Disconnected>(handleDisconnect);
                    sessionProvider.RemoveListener<AsyncTournamentJoined>(handleJoined);

                    showWaiting.Close();
                    // Waits for the spinner to finish closing before the error dialog or scene
                    // change starts.
                    while (!showWaiting.Completed)
                    {
                        yield return null;
                    }
                }
            }


            if (!Success)
            {
                var error = new cardinal.src.ui.commands.ShowError("commerce.error.title", "commerce.error.purchase.unspecific", Status());

                foreach (var step in error)
                {
                    yield return step;
                }
            }
            else
            {
                executor.Execute(new ChangeScene(SceneName.Gauntlet));
            }
        }

        /// <summary>
        /// A server-side refusal: FailReason takes the server's error and Success stays false.
        /// </summary>
        private void handleJoinError(JoinAsyncTournamentError error)
        {
            status = ErrorInfo.JoinGauntletError;
            waiting = false;

            FailReason = error.Error;
        }

        /// <summary>
        /// A disconnect ends the wait with its own error status and no FailReason.
        /// </summary>
        private void handleDisconnect(SessionProvider.Disconnected error)
        {
            status = ErrorInfo.JoinGauntletDisconnect;
            waiting = false;
        }

        private void handleJoined(AsyncTournamentJoined joined)
        {
            waiting = false;
            status = ErrorInfo.NONE;
            Success = true;
        }
    }
}
