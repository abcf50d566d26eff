/*
 * Removes the clone card shown in a present area. It starts a dissolve effect on the clone's
 * entity, waits half a second, empties the area, then plays an entity move that puts the clone
 * into player 1's remove-from-game pile. If the area holds no card entity, it only logs an error.
 */
using System.Collections;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.match;
using solnerex.core.match.commands.messageCommands;
using solnerex.core.match.commands;
using solnerex.core.match.messages;
using hydra.match.commands;
using UnityEngine;

namespace cardinal.src.match.commands.misc {
    public class CleanupPresentedClone : Command
    {
        private readonly CardPresentArea presentArea;

        public CleanupPresentedClone(CardPresentArea presentArea) {
            this.presentArea = presentArea;
        }

        protected override IEnumerator execute() {
            if (presentArea.Card != null && presentArea.Card.TryGetOne(out EntityComponent cloneEntity)) {
                var matchData = HydraMatchData.Find();

                var dissolveAnim = new PlayImmobileEffect("genericDissolve", MatchCardLayer.GameplayAnimation, cloneEntity);

                var moveMsg = new EntityMoved {
                    GameID = matchData.GameID,
                    EntityID = cloneEntity.EntityID,
                    DestinationID = matchData.Entities.Player1.RemoveFromGamePile.EntityID
                };

                var moveCmd = new EntityMovedCommand(moveMsg);

                // The dissolve goes to the command executor instead of being yielded, so it plays
                // on its own during the fixed 0.5-second wait.
                Finder.FindOrThrow<CommandExecutor>().Execute(dissolveAnim);

                yield return new WaitForSeconds(0.5f);

                // The area is emptied before the move command is stepped.
                presentArea.Card = null;

                while (moveCmd.MoveNext()) {
                    yield return moveCmd.Current;
                }
            }
            else {
                Debug.LogError("Trying to cleanup clone in present area, but present area is empty!");
            }
        }
    }
}
