/*
 * A command built from an EntityIntroduced message. It copies the ID, name and attribute map out
 * of the message and, when run, introduces the entity in the provider's Entities.
 */
using System.Collections;
using solnerex.core.attributes;
using solnerex.core.commands;
using solnerex.core.match.data;
using solnerex.core.match.messages;

namespace solnerex.core.match.commands.messageCommands
{
    /// <summary>
    /// Gives an added entity its name and attributes.
    /// </summary>
    public class EntityIntroducedCommand : Command
    {
        public readonly EntityID EntityID;
        public readonly string EntityName;
        public readonly MutableAttributes Attributes;

        [MessageCommandConstructor]
        public EntityIntroducedCommand(EntityIntroduced message)
        {
            EntityID = message.EntityID;
            EntityName = message.EntityName;
            Attributes = message.AttributeMap;
        }

        protected override IEnumerator execute()
        {
            // The entity must have been added first. Introduce sets the name and attributes, then
            // lets the game's subclass attach data for them.
            Finder.FindOrThrow<EntitiesProvider>().Entities.Introduce(EntityID, EntityName, Attributes);
            yield break;
        }
    }
}
