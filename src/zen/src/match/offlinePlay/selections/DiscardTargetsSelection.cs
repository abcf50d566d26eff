/*
 * Offers discard targets for an offline player and accepts the chosen one. pickTargets sets
 * selected and yields one DiscardTargets for each child of the owning player that has children of
 * its own. ParseResponse yields a response only after that, and only if it is a DiscardTargets.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using solnerex.core;
using solnerex.core.attributes;
using solnerex.core.match;
using offlinePlay.offlineActions;

#endregion

namespace zen.src.match.offlinePlay.selections
{
    public class DiscardTargetsSelection : OfflineTargetPicker<DiscardTargets>
    {
        private bool selected = false;
        protected override IEnumerable<DiscardTargets> ParseResponse(object response)
        {
            if (selected)
            {
                if (!(response is DiscardTargets))
                {
                    // Any other response type is an error naming the player whose choice arrived.
                    throw new Exception("Got unexpected response, expecting: DiscardTargets, got: " + response.GetType().Name
                        + " from " + context.Source.OwningPlayer.Name);
                }
                var result = (DiscardTargets)response;
                yield return result;
            }
        }

        protected override IEnumerable<OfflineAction> pickTargets()
        {
            selected = true;
            var source = context.Source.OwningPlayer as ZenOfflinePlayer;
            // Every offered target gets this same list, which stays empty here.
            var entityIDs = new List<EntityID>();

            foreach (var tile in source.Children.Where(a => !CollectionUtil.IsEmpty(a.Children)))
            {
                yield return new DiscardTargets(tile.EntityID, entityIDs);
            }
        }
    }
}
