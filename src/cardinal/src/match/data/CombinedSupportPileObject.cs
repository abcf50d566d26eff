/*
 * Feeds the sibling ListCardArea a single card list built from one player's left and right support
 * areas. Start runs as a coroutine and polls each frame until the match data reports it is
 * initialized. It then picks Player1 or Player2 by isPlayer1 and gives the area a
 * CombinedVersionedList over both areas' Children. Until then listArea.Cards is left as it was.
 */
using cardinal.src.collections;
using cardinal.src.fsmanim;
using cardinal.src.graphics;
using cardinal.src.match.component;
using cardinal.src.match.entity;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.data.version;
using solnerex.core.data.version.list;
using solnerex.core.match;
using solnerex.core.match.data.component;
using solnerex.core.match.data.entity;
using solnerex.core.match.data.entity.card;
using solnerex.core.match.painting;
using Sausage.PanelCompositing.Components;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace cardinal.src.match.data
{
    [RequireComponent(typeof(ListCardArea))]
    public class CombinedSupportPileObject : MonoBehaviour
    {
        [SerializeField]
        private bool isPlayer1 = false;

        private EntityComponent leftPileEntity;
        private EntityComponent rightPileEntity;

        private ListCardArea listArea;

        //Private so we don't let non-instigator modify our internal data.
        private CombinedVersionedList<EntityComponent> children;

        private IEnumerator Start()
        {
            listArea = GetComponent<ListCardArea>();

            var hydraMatchData = HydraMatchData.Find();

            //Monitor for Initializiation
            while(!hydraMatchData.Initialized)
            {
                yield return null;
            }
            //Now we have the Entities with proper data.
            var player = isPlayer1 ? hydraMatchData.Entities.Player1 : hydraMatchData.Entities.Player2;
            leftPileEntity = player.LeftSupportArea;
            rightPileEntity = player.RightSupportArea;

            // The left area's Children are passed first and the right area's second.
            children = new CombinedVersionedList<EntityComponent>(leftPileEntity.Children, rightPileEntity.Children);

            listArea.Cards = children;
        }
    }
}
