/*
 * Treats entities as one stack when their name, game text, hanger description and image all match,
 * and yields the groups in the order their first member appears.
 */
using System.Collections.Generic;
using System.Linq;
using cardinal.cards.data;
using cardinal.match.data.entityStacking;
using cardinal.src.data;
using solnerex.core.data.composition;
using solnerex.core.match;

namespace cardinal.match.moz
{
    public class AttachmentHangerGrouper : IEntityGrouper
    {
        #region IEntityGrouper implementation
        public IEnumerable<IEnumerable<EntityComponent>> Group(IEnumerable<EntityComponent> entities)
        {
            // The groups are built when the caller first enumerates the result, not when Group is
            // called.
            foreach(var grouping in entities.GroupBy(entityGrouping))
                yield return grouping;
        }
        #endregion

        /// <summary>
        /// A struct of four strings compared by default value equality, so two keys match only when
        /// every field is equal, nulls included.
        /// </summary>
        private struct EntityGroupingKey
        {
            public string Name;
            public string GameText;
            public string HangerText;
            public string Image;
        }

        private static EntityGroupingKey entityGrouping(EntityComponent entity)
        {
            return new EntityGroupingKey
            {
                Name        = entity.GetOne<NameLookup>().Name,
                GameText    = entity.GetOne<CardGameText>().GameText,
                HangerText  = entity.GetOne<HangerDisplayText>().Description,
                Image       = entity.GetOne<CardImageData>().Image
            };
        }
    }
}
