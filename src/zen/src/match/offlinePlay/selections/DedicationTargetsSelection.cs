/*
 * Offers the dedications a player may claim in offline play, based on how many lanterns sit in
 * each of the player's color piles, with the Rainbow pile counting as wildcards. pickTargets must
 * run first, because it sets the flag without which ParseResponse yields nothing. It always offers
 * a "none" choice before any of the four dedication kinds.
 */
using offlinePlay.offlineActions;
using System.Collections.Generic;
using solnerex.core;
using System.Linq;
using UnityEngine;
using zen.attributes;
using zen.enums;

namespace zen.src.match.offlinePlay.selections
{
    public class DedicationTargetsSelection : OfflineTargetPicker<DedicationTargets>
    {
        private bool selected = false;
        private bool isEndOfTurn = false;
        public DedicationTargetsSelection(bool isEndOfTurn = false) => this.isEndOfTurn = isEndOfTurn;
        protected override IEnumerable<DedicationTargets> ParseResponse(object response)
        {
            if (!this.selected)
                yield break;

            var ret = (DedicationTargets)response;
            if (ret.dedication != null)
                yield return ret;
        }
        /// <summary>
        /// Pairs the largest requirement with the fullest non-Rainbow pile, the next with the next,
        /// and pays each shortfall from the Rainbow count. Example: counts 3 and 2, piles 2 and 1,
        /// two rainbows: shortfalls 1 + 1 leave 0, so the result is true.
        /// </summary>
        bool CanSatisfy(params int[] counts)
        {
            var requirements = counts.OrderByDescending(a => a).ToList();
            var piles = ((context.Source.OwningPlayer as ZenOfflinePlayer).LanternPiles.Values.Where(a => a.GetAttributeValue(ZenAttributes.Color, Colors.White) != Colors.Rainbow)
                .Select(a => a.Children.Count())
                .OrderByDescending(a => a)).ToList();
            var unusedRainbowCount = (context.Source.OwningPlayer as ZenOfflinePlayer).LanternPiles[Colors.Rainbow].Children.Count();

            for (int i = 0; i < requirements.Count() && i < piles.Count(); i++)
                unusedRainbowCount -= Mathf.Max(0, requirements[i] - piles[i]);

            return unusedRainbowCount >= 0;
        }
        protected override IEnumerable<OfflineAction> pickTargets()
        {
            this.selected = true;
            var rainbowLanternCount = (context.Source.OwningPlayer as ZenOfflinePlayer).LanternPiles[Colors.Rainbow].Children.Count();
            yield return new OfflineTarget(null); //option for none
            if ((context.Source.OwningPlayer as ZenOfflinePlayer).Dedications.Children.Count() > 0)
            {
                var piles = (context.Source.OwningPlayer as ZenOfflinePlayer).LanternPiles.Where(x => x.Key != Colors.Rainbow)
                    .Select(x => x.Value);
                // Each threshold is lowered by the Rainbow count, so with 2 rainbows a pile of 3
                // is enough even for the 5-lantern nudge; only one pile needs to qualify.
                if (piles.Any(a => a.Children.Count() >= 1 - rainbowLanternCount))
                    yield return new OfflineTarget(null, new DedicationTargets() { teaParty = true });
                if (piles.Any(a => a.Children.Count() >= 2 - rainbowLanternCount))
                    yield return new OfflineTarget(null, new DedicationTargets() { tradeUp = true });
                if (piles.Any(a => a.Children.Count() >= 4 - rainbowLanternCount))
                    yield return new OfflineTarget(null, new DedicationTargets() { claimSwap = true });
                if (piles.Any(a => a.Children.Count() >= 5 - rainbowLanternCount))
                    yield return new OfflineTarget(null, new DedicationTargets() { nudge = true });
            }
        }
    }
}
