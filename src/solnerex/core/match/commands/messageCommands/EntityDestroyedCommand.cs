using System.Collections;
using solnerex.core.commands;
using solnerex.core.match.data;
using solnerex.core.match.messages;

namespace solnerex.core.match.commands.messageCommands
{
    /// <summary>
    /// Takes a destroyed entity, with everything under it, out of the match's entities.
    /// </summary>
    public class EntityDestroyedCommand : Command
    {
        private readonly EntityID entityID;

        [MessageCommandConstructor]
        public EntityDestroyedCommand(EntityDestroyed message)
        {
            entityID = message.EntityID;
        }

        protected override IEnumerator execute()
        {
            Finder.FindOrThrow<EntitiesProvider>().Entities.Remove(entityID);
            yield break;
        }
    }
}
