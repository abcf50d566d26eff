using hydra.deckeditor;
using UnityEngine;

/// <summary>
/// For the instantiator that adds the SCY for the stack. Not sure syncing is even necessary here, since culling and such.
/// </summary>
[RequireComponent(typeof(Instantiator))]
public class StackCardInstantiator : VersionedSubscriber<ArchetypeStack> {

	private SubscriptionProvider card;
	private Instantiator instantiator;

	protected override void start() {
		base.start();
		instantiator = GetComponent<Instantiator>();
		card = instantiator.Instantiate<SubscriptionProvider>();
	}

	protected override void dirtyUpdate() {
		// A stack without an archetype clears the card data rather than keeping stale data.
		card.Data = model.Archetype == null ? null : model.Archetype.Composition;
	}

}
