/*
 * Delivers one network message as an action step. Game messages are stamped with the match's game
 * ID, and selection messages also get a random counter. With no player or a non-AI player, the
 * message goes out through the session provider, and game messages are wrapped in a
 * SequenceMessage. For an AI player, a selection message is answered locally by running the AI's
 * selection command. In both cases a selection then yields a wait keyed by its counter.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.match;
using solnerex.core.match.selection.messages;
using solnerex.core.match.sequence.messages;
using solnerex.core.session;
using offlinePlay.offlineEntities;
using offlinePlay.offlinePlay.offlineActions.actionDecorators;

namespace offlinePlay.offlineActions
{
    public class OfflineMessageAction : OfflineAction
    {
        public readonly OfflinePlayerEntity player;
        public readonly NetworkMessageEvent message;

        public OfflineMessageAction(NetworkMessageEvent message, OfflinePlayerEntity player = null)
        {
            this.player = player;
            this.message = message;
        }

        private object Sanitize(object message)
        {
            return JSON.Deserialize(JSON.ToJSON(message, false));
        }

        public override IEnumerable<OfflineAction> execute()
        {
            GameMessage gameMessage = message as GameMessage;
            if (gameMessage != null)
            {
                gameMessage.GameID = Match.GameID;
            }
            // A selection is a game message too, so its fresh counter is drawn here for both
            // paths; the answer resumes the thread parked under it.
            if (message is SelectionMessage)
            {
                (message as SelectionMessage).Counter = UnityEngine.Random.Range(0, Int32.MaxValue);
            }
            if (player == null || !(player is IOfflineAIPlayer))
            {
                if (gameMessage != null)
                {
                    Finder.FindOrThrow<SessionProvider>().DispatchOfflineMessage(
                        new SequenceMessage(null, gameMessage), true);
                }
                else
                {
                    Finder.FindOrThrow<SessionProvider>().DispatchOfflineMessage(message, true);
                }
            }
            else if (message is SelectionMessage)
            {
                // The pre-decision action runs before the AI chooses. The AI works on a fresh
                // object made by a JSON round trip of the message, not on the instance this action
                // holds.
                yield return Match.GetPreAIDecisionAction(message as SelectionMessage); 
                CommandUtil.Execute((player as IOfflineAIPlayer).SelectFrom(JSON.Deserialize(JSON.ToJSON(message, false)) as SelectionMessage, Match));
            }
            if (message is SelectionMessage)
            {

                yield return new WaitForResponseAction((message as SelectionMessage).Counter);
            }
        }
    }
}
