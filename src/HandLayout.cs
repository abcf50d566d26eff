/*
 * Lays out a hand by picking one of three pile areas (mulligan, large hand or small hand) and
 * copying that area's item transforms after composing each with the area's own local transform.
 * Item lists go to all three areas, so whichever one is picked already holds the items. Version
 * adds up all four counters, so a change in any one of them changes the total.
 */
using System;
using System.Collections.Generic;
using solnerex.core.layout;
using UnityEngine;

public class HandLayout : OnDemandLayout {
    private readonly PileArea smallHand;
    private readonly PileArea largeHand;
    private readonly PileArea mulliganHand;
    /// <summary>
    /// Item count at which the large-hand area takes over. With 7, six cards use the small area and
    /// seven use the large one; mulligan mode overrides both.
    /// </summary>
    private readonly int threshhold;
    public HandLayout(PileArea smallHand, PileArea largeHand, PileArea mulliganHand, int threshhold) {
        this.threshhold = threshhold;
        this.smallHand = smallHand;
        this.largeHand = largeHand;
        this.mulliganHand = mulliganHand;
    }

    public bool IsMulligan {
        get {
            return _IsMulligan;
        }
        set {
            // Only a real change marks the layout dirty, so setting the same value again causes no
            // recalculation.
            if(_IsMulligan != value) {
                _IsMulligan = value;
                markDirty();
            }
        }
    }
    private bool _IsMulligan = false;

    // peaking behind the magic curtain: these properties pass-through to the
    // underlying layout.
    public override void SetItems(IEnumerable<Bounds> contents) {
        base.SetItems(contents);
        smallHand.SetItems(contents);
        largeHand.SetItems(contents);
        mulliganHand.SetItems(contents);
    }

    public override void SetItems(IEnumerable<MonoBounds> contents) {
        base.SetItems(contents);
        smallHand.SetItems(contents);
        largeHand.SetItems(contents);
        mulliganHand.SetItems(contents);
    }

    public override void ClearItems() {
        base.ClearItems();
        smallHand.ClearItems();
        largeHand.ClearItems();
        mulliganHand.ClearItems();
    }

    public override ulong Version {
        get {
            return base.Version + smallHand.Version + largeHand.Version +mulliganHand.Version;
        }
    }

    protected override void recalculate() {
        transforms.Clear();
        if(Items.Count > 0) {
            // I hate that we have to reach in like this, but
            // we have no choice. in addition, the code below is *very*
            // fragile, depending on things like order of invocation
            // solnerex.core.layout's classes apparently decline to make
            // helpful things public or protected, despite their attempts.
            PileArea activeLayout = currentLayout;
            foreach(LocalTransform lt in activeLayout.Transforms) {
                transforms.Add(apply(activeLayout.transform, lt));
            }
        }
    }

    /// <summary>
    /// Multiplies the area's local TRS matrix by the item's, then reads rotation from the forward
    /// and up columns, position from the fourth column and each axis scale from a column's length.
    /// An area at (0,1,0) with scale 2 puts an item at (2,0,0) at (4,1,0) with scale 2.
    /// </summary>
    private LocalTransform apply(Transform t, LocalTransform lt) {
        LocalTransform retval = LocalTransform.IdentityTransform;
        Matrix4x4 mt = Matrix4x4.TRS(t.localPosition, t.localRotation, t.localScale)
            * Matrix4x4.TRS(lt.position, lt.rotation, lt.scale);
        retval.rotation = Quaternion.LookRotation(mt.GetColumn(2), mt.GetColumn(1));
        retval.position = mt.GetColumn(3);
        retval.scale = new Vector3(
            mt.GetColumn(0).magnitude,
            mt.GetColumn(1).magnitude,
            mt.GetColumn(2).magnitude
            );
        return retval;
    }

    PileArea currentLayout {
        get {
            PileArea retval;
            if(IsMulligan) {
                retval = mulliganHand;
            } else if(this.Items.Count >= threshhold) {
                retval = largeHand;
            } else {
                retval = smallHand;
            }
            return retval;
        }
    }
    /// <summary>
    /// Bounds come from the active area's own layout, not from the transforms composed in
    /// recalculate.
    /// </summary>
    public override Bounds GetEncapsulatingBounds() {
        return currentLayout.Layout.GetEncapsulatingBounds();
    }
}
