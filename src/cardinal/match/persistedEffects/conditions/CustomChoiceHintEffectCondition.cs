/*
 * Marks entities sitting in a reaction pile, except while the selection control reports that a
 * reaction is in progress.
 */
using solnerex.core.match;
using hydra.match;

namespace cardinal.match.persistedEffects.conditions
{
    public class CustomChoiceHintEffectCondition : PersistedEffectCondition
    {
        private HydraSelectionControl _selection;

        /// <summary>
        /// Fetched on first use and then reused for later checks.
        /// </summary>
        private HydraSelectionControl selection
        {
            get
            {
                if (_selection == null)
                    _selection = HydraSelectionControl.Get();
                return _selection;
            }
        }

        protected override bool applies(OnDemandCompositionLease entityInfo)
        {
            if(selection.InReaction)
                return false;

            var entity = entityInfo.Entity;
            return entity.Parent.IsReactionPile();
        }

        /// <summary>
        /// There is nothing to undo per entity, since this condition keeps no per-entity state.
        /// </summary>
        public override void RemoveEntity(EntityComponent entity)
        {
        }
    }
}
