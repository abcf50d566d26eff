/*
 * Immutable runtime pairing of an entity component with its effects. Effects wraps the list passed
 * in as read-only, so callers cannot add through it, but later changes to the original list still
 * show through.
 */
using solnerex.core.match;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace game.src.match.history
{
    // Runtime implementation of hydra.match.history.PlayHistoryEntity.
    //
    public class PlayHistoryEntity
    {
        public readonly EntityComponent FalseEntity;
        public readonly ReadOnlyCollection<PlayHistoryEffect> Effects;

        public PlayHistoryEntity(EntityComponent falseEntity, IList<PlayHistoryEffect> effects)
        {
            FalseEntity = falseEntity;
            Effects = new ReadOnlyCollection<PlayHistoryEffect>(effects);
        }
    }
}
