/*
 * Runs when a match is found. It acts unless a match is already being entered, a scene load is
 * pending, or the match scene already shows this same game. In that case it configures the
 * MatchModel for the new game, notifies PlayQueue and OfflineChallenges, fades out, loads the
 * match scene and waits. MatchModel.EnteringMatch stops a second found message from starting
 * another transition and is cleared only once the loaded scene reports Initialized.
 */
using cardinal.scenes;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.data.providers;
using solnerex.core.match;
using solnerex.core.match.messages.incoming;
using solnerex.core.match.messages.outgoing;
using solnerex.core.matchmaking.messages.incoming;
using offlineChallenges;
using UnityEngine;

namespace cardinal.matchMaking.commands {
    public class MatchFoundCommand : Command {
        private MatchFound message;

        public MatchFoundCommand( MatchFound message ) => this.message = message;

        protected override System.Collections.IEnumerator execute() {
            var sceneModel = DataProvider.Get<SceneChangeModel>();
            var idsMatch = GameIDMatchesCurrentGame(); // sometimes the msgs arrive to close together and skip over the first msgs gameID
            var matchModel = DataProvider.Get<MatchModel>();
            if ( !matchModel.EnteringMatch ) {
                if ( !sceneModel.LoadingScene.HasValue && ( sceneModel.CurrentScene != SceneName.Match || !idsMatch ) ) {
                    matchModel.EnteringMatch = true;

                    var playQueue = DataProvider.Get<PlayQueue>();
                    playQueue.MatchFound( message );

                    var gameID = message.GameID;
                    var gameType = "";
                    // If the options have no GameType, TryGetValue sets gameType to null, which
                    // takes the PBM branch.
                    message.GameOptions.TryGetValue("GameType", out gameType);

                    if (gameType == "FriendChallenge" ) {
                        matchModel.ConfigureForFriend(gameID);
                    } else {
                        matchModel.ConfigureForPBM( gameID );
                    }

                    Finder.FindOrThrow<OfflineChallenges>().MatchStarted(gameID);

                    // An expected rejoin skips the fade; the flag is reset right after, so it
                    // applies to only one entry.
                    if (!matchModel.ExpectingRejoin) {
                        yield return HydraCameraFade.GetFadeToBlack().Execute();
                    }
                    matchModel.ExpectingRejoin = false;
                    yield return new ChangeScene(SceneName.Match, null, false, true).Execute();
                    HydraCameraFade.JumpToBlack();

                    // Polls once per frame; until Initialized turns true, EnteringMatch stays set
                    // and later found messages are ignored.
                    while (true) { //if matchModel.Initialized is true, it means that the match scene finished loading.
                        if (Finder.FindOrThrow<MatchModel>().Initialized) {
                            matchModel.EnteringMatch = false;
                            break;
                        }

                        yield return null;
                    }
                }
            }
        }

        private bool GameIDMatchesCurrentGame() {
            var model = DataProvider.Get<MatchModel>();
            // With no MatchModel the ids count as matching, so only the current-scene check
            // decides whether to enter.
            if ( model != null ) {
                Debug.Log("match found: " + model.GameID + " ==? " + message.GameID);
                return model.GameID == message.GameID;
            }
            return true;
        }

        public static MatchFoundCommand FromMessage( MatchFound message ) => new MatchFoundCommand( message );
    }
}
