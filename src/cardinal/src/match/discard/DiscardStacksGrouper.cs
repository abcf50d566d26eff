/*
 * Puts discard-pile entities into one stack when every displayed card attribute matches, and
 * orders them by cost, then name, then entity ID. The grouper builds a value key per entity. The
 * comparer works on entities directly, or on a stack's representative entity.
 */
using System;
using System.Collections.Generic;
using cardinal.cards.data;
using cardinal.match.data;
using cardinal.match.data.entityStacking;
using solnerex.core.data;
using solnerex.core.data.composition;
using solnerex.core.match;
using solnerex.core.localization;
using hydra.enums;
using System.Linq;

namespace cardinal.src.match.discard
{
    public class DiscardStacksGrouper : IEntityGrouper
    {
        #region IEntityGrouper implementation
        public IEnumerable<IEnumerable<EntityComponent>> Group(IEnumerable<EntityComponent> entities)
        {
            foreach(var grouping in entities.GroupBy(entityGrouping))
                yield return grouping;
        }
        #endregion

        /// <summary>
        /// Compared field by field through default struct equality. The nullable stats tell a card
        /// with no power or health apart from one with 0.
        /// </summary>
        private struct EntityGroupingKey
        {
            public int?         Power;
            public int?         Health;
            public int?         Cost;
            public string       Keywords;
            public string       GameText;
            public bool         IsPremium;
            public string       NameKey;
            public CardTypes?   Type;
            public string       Subtypes;
            public string       CardImage;
        }
        
        private static EntityGroupingKey entityGrouping(EntityComponent entity)
        {
            LocalizableText name = entity.GetOne<NameData>().Value;
            HydraHealth health;
            // A missing health or strength component leaves the value null.
            int? healthVal = entity.TryGetOne(out health) ? health.Value : null;

            HydraStrength strength;
            int? strengthVal = entity.TryGetOne(out strength) ? strength.Value : null;            
            var cardType = entity.GetOne<HydraCardTypeData>();
            
            // The name is keyed by its localization ID rather than its display text, so grouping
            // does not depend on the current language. A null name gives a null key.
            return new EntityGroupingKey
            {
                Power       = strengthVal,
                Health      = healthVal,
                Cost        = entity.GetOne<HydraCost>().Value,                
                Keywords    = entity.GetOne<HydraKeywordData>().KeywordText,
                GameText    = entity.GetOne<CardGameText>().GameText,
                IsPremium   = entity.GetOne<PremiumCardData>().IsPremium,
                NameKey     = name == null ? null : name.ID,
                Type        = cardType.CardType,
                Subtypes    = cardType.DisplayString,
                CardImage   = entity.GetOne<CardImageData>().Image
            };
        }
    }

    public class SortByCostAndName : IComparer<EntityComponent>, IComparer<EntityStack>
    {
        private readonly StringComparer nameCompare;

        public SortByCostAndName()
        {
            // Compares names case-insensitively in the localization's current culture, which is
            // fixed when the comparer is built.
            nameCompare = StringComparer.Create(TextLocalization.CurrentCultureInfo, true);
        }

        public int Compare(EntityStack x, EntityStack y)
        {
            return Compare(x.Entity, y.Entity);
        }

        public int Compare(EntityComponent x, EntityComponent y)
        {
            // A missing cost counts as 0, so a card without a cost sorts with the cost-0 cards,
            // ahead of cost 2.
            int result = x.GetOne<HydraCost>().Value.GetValueOrDefault().CompareTo(y.GetOne<HydraCost>().Value.GetValueOrDefault());

            if(result == 0)
                result = nameCompare.Compare(x.GetOne<NameLookup>().Name ?? string.Empty, y.GetOne<NameLookup>().Name ?? string.Empty);

            if(result == 0)
                result = x.EntityID.CompareTo(y.EntityID);

            return result;
        }
    }
}
