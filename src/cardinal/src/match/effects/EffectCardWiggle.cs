/*
 * Render requester on layer 4 that adjusts one configured card's transform. It adds a position
 * offset, applies a rotation offset after the existing rotation, and scales by a multiplier.
 * Configuring with a null card leaves it unconfigured, so no card changes.
 */
using solnerex.core.data.composition;
using UnityEngine;
using solnerex.core.rendererManagement;
using solnerex.core.rendererManagement.configData;
using System.Collections.Generic;

namespace cardinal.src.match.effects
{
    public class EffectCardWiggle : RenderRequester, IConfigurableEffect
    {
        DataComposition card;
        bool configured;

        [SerializeField] Vector3 cardPositionOffset = Vector3.zero;
        [SerializeField] float cardScaleMultiplier = 1;
        [SerializeField] Vector3 cardRotationOffset = Vector3.zero;

        void IConfigurableEffect.Configure(DataComposition card)
        {
            this.card = card;
            configured = (this.card != null);
        }

        public override int Layer { get { return 4; } }

        protected override void updateCards(IDictionary<DataComposition, VisibilityConfiguration> cards)
        {
            VisibilityConfiguration config;
            if (configured && cards.TryGetValue(this.card, out config))
            {
                var transform = config.Transform;
                transform.position = transform.position + cardPositionOffset;
                // Multiplying on the right applies the offset in the card's own rotated frame.
                transform.rotation = transform.rotation * Quaternion.Euler(cardRotationOffset);
                transform.scale = transform.scale * cardScaleMultiplier;
                config.Transform = transform;
            }
        }
    }
}
