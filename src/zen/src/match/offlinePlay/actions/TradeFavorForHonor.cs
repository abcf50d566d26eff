/*
 * Offers the player a choice of how much favor to trade. It reads the favor token count of the
 * match's source player. If the count is zero, it yields a failing Feedback and stops. Otherwise
 * it yields a ChooseFrom for one pick among the amounts.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using solnerex.core.match;
using offlinePlay.offlineActions;
using offlinePlay.offlineContext;
using offlinePlay.offlineEntities;
using zen.attributes;

namespace zen.src.match.offlinePlay.actions
{
    public class TradeFavorForHonor : OfflineAction
    {
        public TradeFavorForHonor()
        {
        }

        public override IEnumerable<OfflineAction> execute()
        {
            int favor = ((OfflineAttributes)Match.GetInstance().PlayerForSource).GetAttributeValue(ZenAttributes.FavorTokens, 0);
            if (favor == 0)
            {
                yield return new Feedback(ctx=>{
                    Succeeded=false;
                });
                yield break;
            }
            // Range(0, favor + 1) gives 0 through favor; with favor 3 the options are None, 1, 2
            // and 3.
            IEnumerable<int> amounts = Enumerable.Range(0, favor + 1);
            yield return new ChooseFrom(1, amounts.Select(i=>new solnerex.core.localization.LocalizableText(i != 0 ? i.ToString() : "None")).ToArray());
        }
    }
}
