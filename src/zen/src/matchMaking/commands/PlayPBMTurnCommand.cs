/*
 * Asks the server to play a turn in a play-by-mail game, then waits until a MatchFound message
 * arrives.
 */
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.session;
using UnityEngine;
using System.Collections;
using solnerex.core.match;
using solnerex.core.matchmaking.messages.incoming;
using zen.src.matchMaking.messages;

namespace zen.src.matchMaking.commands
{
    public class PlayPBMTurnCommand : Command, IFailable
    {
        private GameID gameID;
        private bool foundMatch = false;
        public PlayPBMTurnCommand(GameID gameID)
        {
            Debug.LogWarning("playing pbm turn on gameID: " + gameID);
            this.gameID = gameID;
        }

        protected override IEnumerator execute()
        {
            SessionProvider session = Finder.FindOrThrow<SessionProvider>();
            session.Write(new PlayPBMTurn(this.gameID));
            session.AddListener<MatchFound>(handleMatchFound);
            // The handler sets foundMatch on any MatchFound, whatever its game, and the loop
            // yields each frame until then.
            while(!foundMatch)
                yield return null;
            session.RemoveListener<MatchFound>(handleMatchFound);
           
        }

        void handleMatchFound(MatchFound message)
        {
            foundMatch = true;
        }

 

        /// <summary>
        /// Always NONE, so no failure is reported.
        /// </summary>
        public ErrorInfo Status() { return ErrorInfo.NONE; }
    }
}
