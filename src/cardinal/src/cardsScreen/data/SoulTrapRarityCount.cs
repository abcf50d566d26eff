/*
 * Shows as plain text how many extra cards of the configured rarity MeltAllModel reports,
 * refreshing when the model's version changes.
 */
using System;
using solnerex.core.commerce;
using solnerex.core.data.composition;
using game.commerce;
using hydra.enums;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.cardsScreen.data
{
    [RequireComponent( typeof( Text ) )]
    public class SoulTrapRarityCount : VersionedSubscriber< MeltAllModel >
    {
        [SerializeField]
        private Rarities rarity = default( Rarities );

        private Text label;

        private void Awake()
        {
            label = GameObjectUtil.GetComponentOrThrow< Text >( gameObject );
            // Blank until the first update.
            label.text = null;
        }

        protected override void dirtyUpdate()
        {
            uint count = Model.GetExtrasByRarity( rarity );
            label.text = String.Format( "{0}", count );
        }
    }
}
