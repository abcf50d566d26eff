/*
 * A command, built from an EntityAdded message, that adds the entity under its parent in the
 * provider's Entities when it runs.
 */
using System.Collections;
using solnerex.core.commands;
using solnerex.core.match.data;
using solnerex.core.match.messages;

namespace solnerex.core.match.commands.messageCommands
{
    /// <summary>
    /// Adds a new entity under its parent in the match's entities.
    /// </summary>
    public class EntityAddedCommand : Command
    {
        private readonly EntityAdded message;

        [MessageCommandConstructor]
        public EntityAddedCommand(EntityAdded message)
        {
            this.message = message;
        }

        protected override IEnumerator execute()
        {
            // The parent must already be in the match's entities when this runs, because Add looks
            // it up by its ID.
            Finder.FindOrThrow<EntitiesProvider>().Entities.Add(message.EntityID, message.OwningPlayerID, message.ParentEntityID);
            yield break;
        }
    }
}
