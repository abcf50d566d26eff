/*
 * Handles a play-by-mail match-found message. It always passes the message to the play queue
 * first, then reads the scenario and participant data from the game options. After that it opens
 * the match scene for the game, unless that is already under way. Model setup, the
 * offline-challenge start and the scene change run only when no scene is loading and the match
 * scene is not already showing this same game.
 */
using System.Collections;
using System.Collections.Generic;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.match;
using solnerex.core.data.providers;
using solnerex.core.progression;
using cardinal.matchMaking;
using cardinal.scenes;
using cardinal.match.data;
using offlineChallenges;

namespace cardinal.matchMaking.commands
{
    using solnerex.core.account;
    using solnerex.core.matchmaking.messages.incoming;

    public class PBMMatchFoundCommand : Command
{
        private solnerex.core.matchmaking.messages.incoming.PBMMatchFound message;

        public PBMMatchFoundCommand(solnerex.core.matchmaking.messages.incoming.PBMMatchFound message)
        {
            this.message = message;
        }

        protected override IEnumerator execute()
        {
            PlayQueue playQueue = DataProvider.Get<PlayQueue>();
            playQueue.MatchFound(message);

            MatchModel matchModel = DataProvider.Get<MatchModel>();

            GameID gameID = message.GameID;

            Participant participant = null;
            string scenarioID_string;
            message.GameOptions.TryGetValue("ScenarioID", out scenarioID_string);
            // A missing scenario string gives a null ScenarioID rather than an object built from
            // null.
            ScenarioID scenarioID = scenarioID_string == null ? null : new ScenarioID(scenarioID_string);

            string participantData_string;
            if (message.GameOptions.TryGetValue("participantData", out participantData_string))
            {
                ParticipantsData participants = new ParticipantsData(participantData_string);
                AccountID userAccount = DataProvider.Get<AccountProvider>().Account.AccountID;
                // The opponent is whichever player is not the local account. If the local account
                // is Player1's, the result is Player2; in every other case, including no match at
                // all, it is Player1.
                participant = userAccount == participants.Player1.AccountID ? participants.Player2 : participants.Player1;
            }



            SceneChangeModel sceneChange = DataProvider.Get<SceneChangeModel>();
            // Stopping here keeps a repeated message for the game already on screen, or one
            // arriving mid-load, from starting the scene again.
            if (sceneChange.LoadingScene != null || (sceneChange.CurrentScene == SceneName.Match && matchModel.GameID == message.GameID))
            {
                yield break;
            } else
            {

                // The model is configured before the scene change, so the match scene finds it set
                // for this game.
                matchModel.ConfigureForPBM(gameID);
                Finder.FindOrThrow<OfflineChallenges>().MatchStarted(gameID);
                yield return CommandUtil.Execute(new ChangeScene(SceneName.Match));
               
            }
        }

        public static PBMMatchFoundCommand FromMessage(PBMMatchFound message)
        {
            return new PBMMatchFoundCommand(message);
        }
    }
}
