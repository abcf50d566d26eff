/*
 * A condition phrase that passes the petal count attribute and the requested count to
 * HasAttribute, adding nothing else.
 */
using offlinePlay.offlineContext;
using offlinePlay.offlineEntities;
using offlinePlay.offlinePlay.offlineContext.whereClauses;
using zen.attributes;

namespace zen.src.match.offlinePlay.propertiesPhrases
{
    public class HasPetals : HasAttribute<int?>
    {
        public HasPetals (int numberOfPetals) : base(LotusAttributes.NumberOfPetals, numberOfPetals)
        {
        }
    }
}
