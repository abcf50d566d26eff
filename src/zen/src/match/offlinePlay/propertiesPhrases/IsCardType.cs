/*
 * A condition phrase that hands the card type attribute and the given card type to HasAttribute,
 * with no logic of its own.
 */
using offlinePlay.offlineContext;
using offlinePlay.offlineEntities;
using offlinePlay.offlinePlay.offlineContext.whereClauses;
using zen.attributes;
using zen.enums;

namespace zen.src.match.offlinePlay.propertiesPhrases
{
    public class IsCardType : HasAttribute<CardTypes?>
    {
        public IsCardType (CardTypes cardType) : base(LotusAttributes.CardType, cardType)
        {
        }
    }
}
