using System.Collections;
using solnerex.core.commands;
using solnerex.core.match.data;

namespace solnerex.core.match.commands.messageCommands
{
    /// <summary>
    /// Moves an entity under its destination in the match's entities; a move made on the client
    /// (no position) puts it last there.
    /// </summary>
    public class EntityMovedCommand : Command
    {
        public readonly EntityID EntityID;
        public readonly EntityID DestinationID;
        public readonly int? PositionInParent;

        public EntityMovedCommand(EntityID entityID, EntityID destinationID)
        {
            EntityID = entityID;
            DestinationID = destinationID;
        }

        [MessageCommandConstructor]
        public EntityMovedCommand(EntityMoved message) : this(message.EntityID, message.DestinationID)
        {
            PositionInParent = message.PositionInParent;
        }

        protected override IEnumerator execute()
        {
            Finder.FindOrThrow<EntitiesProvider>().Entities.Move(EntityID, DestinationID, PositionInParent);
            yield break;
        }

        /// <summary>The moving entity, as the match's entities hold it.</summary>
        public EntityComponent Entity
        {
            get { return Finder.FindOrThrow<EntitiesProvider>().Entities.All[EntityID]; }
        }

        /// <summary>Where the entity moves to, as the match's entities hold it.</summary>
        public EntityComponent Destination
        {
            get { return Finder.FindOrThrow<EntitiesProvider>().Entities.All[DestinationID]; }
        }
    }
}
