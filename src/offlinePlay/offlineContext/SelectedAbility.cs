using offlinePlay.offlineActions;
using solnerex.core.match.selection.messages.outgoing;
using solnerex.core.match.selection.messages;
using System.Linq;
using System.Collections.Generic;
using offlinePlay.offlineEntities;

namespace offlinePlay.offlineContext
{

    /// <summary>
    /// Presents a set of abilities from which the player selects which ability they want to use.
    /// The response is an <see cref="EntityIDTargetResponses"/>
    /// </summary>
    public class SelectedAbility : OfflineTargetPicker<EntityIDTargetResponses>
    {
        private List<OfflineAbilityDefinition> fromAbilities;
        private bool forced;

        /// <param name="fromAbilities">The list of abilities that the player must select between</param>
        /// <param name="forced">True iff the ability selection is for a required ability instead of an activated one. Defaults to true.</param>
        public SelectedAbility(IEnumerable<OfflineAbilityDefinition> fromAbilities, bool forced = true)
        {
            this.fromAbilities = fromAbilities.ToList();
            this.forced = forced;
        }

        /// <summary>
        /// A selection is kept only if it names one of the abilities that were offered; anything
        /// else yields nothing.
        /// </summary>
        protected override IEnumerable<EntityIDTargetResponses> ParseResponse(object response)
        {
            // A response that is not a SelectionWithTargets fails with a null reference rather
            // than being skipped.
            if ((response as SelectionWithTargets).selection is EntityIDTargetResponses selection
                && fromAbilities.Any(_ => _.EntityID.Equals(selection.entityID)))
            {
                yield return selection;
            }
        }

        /// <summary>
        /// Sends the ability owner every offered ability together with its possible targets.
        /// </summary>
        override protected IEnumerable<OfflineAction> pickTargets()
        {
            yield return new SelectionWithTargetsRequired
            {
                TargetMap = fromAbilities.ToDictionary(
                    _ => _.EntityID,
                    _ => _.Targets(Match, context).ToArray()),
                SourceID = context.Source.EntityID,
                TargetType = Kind,
                Prompt = Prompt,
                Forced = forced
            }.SendTo(context.Source.OwningPlayer);
        }
    }
}
