/*
 * On each dirtyUpdate, hands the subscribed entity model's Children to the required sibling
 * ListCardArea as its cards.
 */
using UnityEngine;
using solnerex.core.match;

[RequireComponent (typeof(ListCardArea))]
public class ChildrenToListCardArea : VersionedSubscriber<EntityComponent> {

    ListCardArea area;
    void Awake () {
	    area = GetComponent<ListCardArea>();
    }

    override protected void dirtyUpdate () {
	    area.Cards = model.Children;
    }
}
