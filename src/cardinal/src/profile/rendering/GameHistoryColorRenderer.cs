/*
 * Sets an AdventureNodeColors component from the player's or the opponent's deck colors in a match
 * history entry, chosen by isPlayer1.
 */
using cardinal.src.adventure.adventureMap;
using cardinal.src.profile.data;
using hydra.enums;
using UnityEngine;

namespace cardinal.src.profile.rendering
{
    [RequireComponent(typeof(AdventureNodeColors))]
    class GameHistoryColorRenderer : VersionedSubscriber<GameHistoryItemData>
    {
        [SerializeField]
        private bool isPlayer1;

        protected override void dirtyUpdate()
        {
            Colors[] colors = isPlayer1 ? model.MatchHistory.Player.Colors : model.MatchHistory.Opponent.Colors;
            
            // An empty list becomes one default Colors value, so the component always receives at
            // least one entry.
            if (colors.Length == 0)
            {
                GetComponent<AdventureNodeColors>().SetColors(new Colors[1]);
            }
            else
            {
                GetComponent<AdventureNodeColors>().SetColors(colors);
            }
        }
    }
}
