/*
 * Handles a PBMTurnFinished message. If the loaded match has the same game ID, it writes a
 * PlayPBMTurn request for that game to the session. Whether or not the IDs match, it then calls
 * Hint on the next-game button and finishes without waiting.
 */
using System.Collections;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.match;
using solnerex.core.match.commands;
using solnerex.core.session;
using zen.src.match.monobehaviours.renderers.dialogs;

namespace zen.src.matchMaking.messages
{
    public class PBMTurnFinishedCommand : Command
    {
        private readonly GameID gameID;

        [MessageCommandConstructor(IsOverride = true)]
        public PBMTurnFinishedCommand (PBMTurnFinished msg) {
            gameID = msg.GameID;
        }

        protected override IEnumerator execute () {
            MatchModel matchModel = Finder.FindOrThrow<MatchModel> ();
            // When the game ID belongs to a different game, no turn request is sent and only the
            // button hint follows.
            if (matchModel != null && matchModel.GameID == gameID) {
                Finder.FindOrThrow<SessionProvider> ().Write (new PlayPBMTurn (gameID));
            }
            Finder.FindOrThrow<PlaymatNextGameButton> ().Hint ();
            yield break;
        }
    }
}
