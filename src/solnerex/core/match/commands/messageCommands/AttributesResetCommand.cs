using System.Collections;
using solnerex.core.commands;
using solnerex.core.match.data;

namespace solnerex.core.match.commands.messageCommands
{
    /// <summary>
    /// Drops every attribute of an entity; it counts as not introduced until introduced again.
    /// </summary>
    public class AttributesResetCommand : Command
    {
        private readonly EntityID entityID;

        [MessageCommandConstructor]
        public AttributesResetCommand(AttributesReset message)
        {
            entityID = message.EntityID;
        }

        protected override IEnumerator execute()
        {
            Finder.FindOrThrow<EntitiesProvider>().Entities.ResetAttributes(entityID);
            yield break;
        }
    }
}
