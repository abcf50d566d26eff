/*
 * A command that applies one attribute change to an entity of the running match. It is built
 * either from an AttributeModified message or from an ID and an attribute directly.
 */
using System.Collections;
using solnerex.core.attributes;
using solnerex.core.attributes.messages;
using solnerex.core.commands;
using solnerex.core.match.data;

namespace solnerex.core.match.commands.messageCommands
{
    /// <summary>
    /// Sets one attribute of an entity; an entity not yet introduced ignores it.
    /// </summary>
    public class AttributeModifiedCommand : Command
    {
        public readonly EntityID EntityID;
        public readonly IAttribute Attribute;

        public AttributeModifiedCommand(EntityID entityID, IAttribute attribute)
        {
            EntityID = entityID;
            Attribute = attribute;
        }

        [MessageCommandConstructor]
        public AttributeModifiedCommand(AttributeModified message) : this(message.EntityID, message.Attribute)
        {
        }

        protected override IEnumerator execute()
        {
            // The entities are looked up when the command runs, not when it is built, so it acts
            // on whatever Entities the provider holds at that moment.
            Finder.FindOrThrow<EntitiesProvider>().Entities.ModifyAttribute(EntityID, Attribute);
            yield break;
        }
    }
}
