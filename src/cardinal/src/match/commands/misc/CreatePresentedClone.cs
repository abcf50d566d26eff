/*
 * Creates a new entity owned by the original card's player and parented to that card. It runs the
 * entity-added and entity-introduced commands in turn with the given intro attributes, then puts
 * the clone in the center present area. With animate set it runs a present that can't be skipped
 * and uses the trap stinger; otherwise it assigns the clone's composition to the area directly.
 * CleanupPresentedClone dissolves such a clone and clears the area.
 */
using System;
using System.Collections;
using solnerex.core.attributes;
using solnerex.core.commands;
using solnerex.core.data.composition;
using solnerex.core.match;
using solnerex.core.match.commands.messageCommands;
using hydra.match.commands;
using UnityEngine;

namespace cardinal.src.match.commands.misc {
    /// <summary>
    /// Creates a clone and asynchronously adds it to the game.
    /// UPDATE (SDITS-13): Go back to sync-ish.
    /// </summary>
    public class CreatePresentedClone : Command
    {
        private readonly EntityID cloneID;
        private readonly EntityComponent original;
        private readonly MutableAttributes introAttributes;
        private readonly bool animate;

        public CreatePresentedClone(EntityComponent original, MutableAttributes introAttributes, bool animate = false) {
            // A fresh GUID is made in the constructor, so each constructed command creates a
            // distinct entity.
            cloneID = new EntityID(Guid.NewGuid());
            this.original = original;
            this.introAttributes = introAttributes;
            this.animate = animate;
        }

        protected override IEnumerator execute() {
            var matchData = HydraMatchData.Find();

            // Create clone through Add/Intro process.
            var addMsg = new solnerex.core.match.messages.EntityAdded {
                EntityID = cloneID,
                GameID = matchData.GameID,
                OwningPlayerID = original.OwningPlayerID,
                ParentEntityID = original.EntityID
            };

            var addCmd = new EntityAddedCommand(addMsg);

            // The add must finish before the intro, which addresses the same cloneID.
            while (addCmd.MoveNext()) {
                yield return addCmd.Current;
            }

            var introMsg = new solnerex.core.match.messages.EntityIntroduced {
                EntityID = cloneID,
                EntityName = "presentClone",
                AttributeMap = introAttributes
            };

            var introCmd = new EntityIntroducedCommand(introMsg);

            while (introCmd.MoveNext()) {
                yield return introCmd.Current;
            }

            // This lookup depends on the two commands above having registered the clone under
            // cloneID.
            var clone = matchData.Entities[cloneID];

            if (animate) {
                var presentCmd = new StartPresentCommand(clone, matchData.PresentCenter){
                    ShowStinger = StartPresentCommand.Stinger.Trap,
                    CanSkip = false
                };
                
                // Cast so it is stepped through its Command enumerator, the same way as the add
                // and intro commands.
                var animateCmd = (Command) presentCmd;

                while (animateCmd.MoveNext()) {
                    yield return animateCmd.Current;
                }
            }
            else {
                matchData.PresentCenter.Card = clone.Composition;
            }
        }
    }
}
