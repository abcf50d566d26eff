/*
 * Subscribes to a SubscriptionProvider on start and pulls one EntityComponent from it on each
 * Republish. On every card update it writes this object's global transform into that entity's
 * visibility configuration and keeps it hidden, so the entity takes this position without this
 * requester drawing it.
 */
using System.Collections.Generic;
using cardinal;
using cardinal.cards;
using solnerex.core.data.composition;
using solnerex.core.data.composition.subscription;
using solnerex.core.commands;
using solnerex.core.match;
using solnerex.core.rendererManagement;
using solnerex.core.rendererManagement.configData;
using UnityEngine;

public class EntityPositionRenderer : RenderRequester, ISubscriber {

	private SubscriptionProvider provider;
    protected bool quitting { get; private set; }
    private EntityComponent data;

	override public int Layer {
		get { return 16; }
	}

	override protected void start () {
		base.start ();
		SubscriptionProvider.Subscribe (this, out provider);
	}

	override protected void onDestroy () {
		base.onDestroy ();
		// Skips unsubscribing while the application is quitting, because Unity calls
		// OnApplicationQuit, which sets the flag, before objects are destroyed on quit.
		if (!quitting)
			SubscriptionProvider.Unsubscribe (provider, this);
	}

    protected virtual void OnApplicationQuit()
    {
        quitting = true;
    }

	DataComposition ISubscriber.Data {
		get { return data != null ? data.Composition : null; }
	}

	void ISubscriber.Republish () {
		if (provider != null && provider.Data != null) {
			provider.Data.TryGetOne (out data);
		}
	}

	override protected void updateCards (IDictionary<DataComposition, VisibilityConfiguration> cards) {
		// Nothing is written until Republish has found an entity; a failed TryGetOne can leave
		// data null again.
		if (data != null) {
			var vc = getConfig(cards, data);
			vc.Transform = new GlobalTransform (transform);
			vc.Show = false;
		}
	}

	void ISubscriber.ManagedUpdate () {
	}

	Transform ISubscriber.transform {
		get { return transform; }
	}
}
