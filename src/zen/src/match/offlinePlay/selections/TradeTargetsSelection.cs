/*
 * Builds the lantern trades a player may offer: pairs and triples of entity IDs taken from the
 * player's non-Rainbow lantern piles and, when emperor exchanges are allowed, from qualifying
 * entities in the pile at 0,0. ParseResponse accepts a response only after pickTargets ran and
 * only if it holds two or three IDs; a response of another type throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using solnerex.core;
using solnerex.core.match;
using offlinePlay.offlineActions;
using offlinePlay.offlineEntities;
using zen.attributes;
using zen.enums;

namespace zen.src.match.offlinePlay.selections
{
    public class TradeTargetsSelection : OfflineTargetPicker<TradeTargets>
    {
        private bool canMakeEmperorExchanges;
        private bool selected = false;
        public TradeTargetsSelection(bool canMakeEmperorExchanges) => this.canMakeEmperorExchanges = canMakeEmperorExchanges;

        protected override IEnumerable<TradeTargets> ParseResponse(object response)
        {
            if (!this.selected)
                yield break;

            if (!(response is TradeTargets))
                throw new Exception("Got unexpected response, expecting: TradeTargets, got: " + response.GetType().Name + " from " + context.Source.OwningPlayer.Name);

            var ret = (TradeTargets)response;

            if (ret.trade != null && (ret.trade.Length == 2 || ret.trade.Length == 3))
                yield return ret;
        }

        protected override IEnumerable<OfflineAction> pickTargets()
        {
            this.selected = true;
            var player = context.Source.OwningPlayer as ZenOfflinePlayer;

            var userTokens = player.LanternPiles.Where(a => a.Value.GetAttributeValue(ZenAttributes.Color, Colors.White) != Colors.Rainbow)
                .Select(a => a.Value.EntityID).ToList();

            var favorTokens = context.Match.FavorPile.Children.Count();
            var giftTokens = context.Match.GiftPile.Children.Count();

            // When emperor exchanges are allowed, First throws if no pile sits at 0,0; otherwise
            // the bank list is empty and only the player's own piles are combined.
            var emperorTokens = canMakeEmperorExchanges ? context.Match.Piles.First(a => a.GetAttribute(ZenAttributes.PilePosition).Value.Equals(new Coordinates(0,0)))
                .Children.Where(token => checkIfValidInBank(token, favorTokens, giftTokens)).Select(a => a.EntityID).ToList() : new System.Collections.Generic.List<EntityID> { };

            yield return new OfflineTarget(null); //option to pass (0 favor tokens)
            foreach (var a in userTokens)
            {
                // The second pick may repeat the first, but a third must differ from both.
                // Example: with own piles p and q and no bank entries this yields the pairs pp,
                // pq, qp and qq and the triples ppq and qqp.
                foreach (var b in userTokens.Concat(emperorTokens))
                {
                    yield return new OfflineTarget(null, new TradeTargets { trade = new EntityID[] { a, b } }); //2 favor tokens
                    foreach (var c in userTokens.Concat(emperorTokens))
                    {
                        if (a != c && b != c)
                            yield return new OfflineTarget(null, new TradeTargets { trade = new EntityID[] { a, b, c } });
                    }
                }
            }
        }

        /// <summary>
        /// Admits a bank entity only if it has children and the bank can cover the cost: a Rainbow
        /// entity needs at least one favor and two gift tokens, any other color two favor tokens.
        /// Example: 1 favor and 3 gift tokens admit Rainbow but no other color.
        /// </summary>
        bool checkIfValidInBank(OfflineEntity token, int favorTokens, int giftTokens)
        {
            var tokenColor = token.GetAttributeValue(ZenAttributes.Color, Colors.White);
            var hasCost = canMakeEmperorExchanges && tokenColor == Colors.Rainbow ?
                favorTokens >= 1 && giftTokens >= 2 :
                favorTokens >= 2;

            return (!token.Children.IsEmpty()) && hasCost;
        }
    }
}
