/*
 * Adds per-card lane offsets on top of the list layout. After the base class has filled each
 * card's transform, any non-identity offset from LaneEffects is folded in within this area's local
 * space: positions add, scales multiply per axis and rotations combine. The result is then
 * converted back to a global transform.
 */
using solnerex.core;
using solnerex.core.data.composition;
using solnerex.core.match;
using solnerex.core.rendererManagement.configData;

using System.Collections.Generic;

using UnityEngine;

public class LaneArea : ListCardArea {
    private LaneEffects laneEffects;
    private Transform cachedTransform;

    protected override void start() {
        base.start();
        cachedTransform = transform;
        // Start fails with an exception if no LaneEffects can be found.
        laneEffects = Finder.FindOrThrow<LaneEffects>();
    }

    protected override void updateCards(IDictionary<DataComposition, VisibilityConfiguration> cards) {
        base.updateCards(cards);
        if(Cards != null) {
            for(int i = 0; i < Cards.Count; i++) {
                EntityComponent entity = Cards[i];
                LocalTransform transform = laneEffects.GetTransform(entity);
                // An identity offset changes nothing, so the round trip through local space is
                // skipped.
                if(transform != LocalTransform.IdentityTransform) {
                    // The dictionary indexer throws if the entity has no entry in cards.
                    VisibilityConfiguration config = cards[entity];

                    GlobalTransform gTrans = config.Transform;

                    LocalTransform trans = gTrans.ToLocal(cachedTransform);

                    trans.position += transform.position;
                    // Per-axis product, e.g. scale (2,2,2) with offset scale (1,0.5,1) gives
                    // (2,1,2).
                    trans.scale = Vector3.Scale(trans.scale, transform.scale);
                    trans.rotation *= transform.rotation;
                    config.Transform = trans.ToGlobal(cachedTransform);
                }
            }
        }
    }
}
