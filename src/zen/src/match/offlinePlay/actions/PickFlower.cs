/*
 * Awards each contested flower to its strongest owners. Each target group is split by owning
 * player, ignoring unowned entities. For each owner, it sums the NumberOfGuardians values in that
 * group. Every owner tied for the highest sum is harvested.
 */
using System.Collections.Generic;
using System.Linq;
using offlinePlay.offlineActions;
using offlinePlay.offlineEntities;
using zen.attributes;
using zen.enums;

namespace zen.src.match.offlinePlay.actions {
    public class PickFlower : OfflineAction {

        public override IEnumerable<OfflineAction> execute() {
            foreach(var petals in context.Targets) {
                //Group all petals by Owner and get the one or ones with biggest influence
                var influence = petals.GroupBy(petal => petal.OwningPlayer)
                            .Where(group => group.Key != null)
                            .Select(group => new KeyValuePair<OfflineEntity, int>(group.Key, group.Sum(petal => petal.GetAttributeValue<int>(LotusAttributes.NumberOfGuardians, 0))))
                            .OrderByDescending(pair => pair.Value);

                // Ties are kept. For example, sums A=3, B=3 and C=1 harvest both A and B. An empty
                // group yields nothing, so First is never reached.
                foreach (var petal in influence.Where(a => a.Value == influence.First().Value)) {
                    // The two defaults differ. An owner with no CardType attribute therefore gets
                    // neither a HarvestPetal nor a HarvestGuardian.
                    if (petal.Key.GetAttributeValue<CardTypes>(LotusAttributes.CardType, CardTypes.Guardian) == CardTypes.Petal) {
                        yield return new HarvestPetal(petal.Key);
                    }

                    if (petal.Key.GetAttributeValue<CardTypes>(LotusAttributes.CardType, CardTypes.Petal) == CardTypes.Guardian) {
                        yield return new HarvestGuardian(petal.Key);
                    }
                }
            }
        }
    }
}
