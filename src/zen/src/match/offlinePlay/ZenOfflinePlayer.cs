/*
 * Models one player's state for offline matches: an entity with a name, a remaining-turn count and
 * a favor-token count, plus child piles for the hand, the dedications and one lantern pile per
 * color. The selection classes reach these piles through the owning player and count their
 * children to decide which dedications and trades to offer.
 */
using offlinePlay.offlineEntities;
using System.Collections.Generic;
using zen.attributes;
using zen.enums;
using zen.src.match.offlinePlay.zen;
using solnerex.core;
using solnerex.core.account;
using solnerex.core.localization;
using UnityEngine;

namespace zen.src.match.offlinePlay
{
    public class ZenOfflinePlayer : OfflinePlayerEntity
    {
        public readonly OfflineEntity Hand;
        public readonly OfflineEntity Dedications;
        public readonly Dictionary<Colors, OfflineEntity> LanternPiles;

        public ZenOfflinePlayer(AccountID accountID, string name, int turnsRemaining) : base(accountID, "com.sylevia.zen.rules.entities.ZenPlayerEntity")
        {
            Has(ZenAttributes.Name, new LocalizableText(name));
            Has(ZenAttributes.TurnsRemaining, turnsRemaining);
            Has(ZenAttributes.FavorTokens, 0);
            Hand = new OfflinePile("hand").MoveTo(this);
            Dedications = new OfflinePile("dedication_pile").MoveTo(this);
            // Eight piles, one per color including Rainbow; the selection code treats the Rainbow
            // count as a separate pool that can cover shortfalls in the other colors.
            LanternPiles = new Dictionary<Colors, OfflineEntity>{
                { Colors.White, new OfflinePile("lantern_pile_white").MoveTo(this) },
                { Colors.Blue, new OfflinePile("lantern_pile_blue").MoveTo(this) },
                { Colors.Red, new OfflinePile("lantern_pile_red").MoveTo(this) },
                { Colors.Green, new OfflinePile("lantern_pile_green").MoveTo(this) },
                { Colors.Black, new OfflinePile("lantern_pile_black").MoveTo(this) },
                { Colors.Orange, new OfflinePile("lantern_pile_orange").MoveTo(this) },
                { Colors.Purple, new OfflinePile("lantern_pile_purple").MoveTo(this) },
                { Colors.Rainbow, new OfflinePile("lantern_pile_rainbow").MoveTo(this) }
            };

            var archetypes = Finder.FindOrThrow<ZenOfflineArchetypes>();

            // Each lantern pile is tagged with its own key as Color, so code that reads Color from
            // a pile, with White as the default, can tell the Rainbow pile apart.
            foreach (var item in LanternPiles)
            {
                item.Value.Has(ZenAttributes.Color, item.Key);
            }
        }

        public override string ToString()
        {
            return "[Player " + GetAttributeValue(ZenAttributes.Name, new LocalizableText("???")) + "]";
        }
    }
}
