using System;
using cardinal.src.card;
using solnerex.core.data.composition;
using hydra.deckeditor;
using hydra.deckeditor.data;
using UnityEngine;
using Object=UnityEngine.Object;

/// <summary>
/// For rendering the "dragging" version of a card from the <see cref="hydra.deckeditor.AvailableCards"/> or the deck.
/// </summary>
public class DraggingCardRenderer : VersionedSubscriber<DeckDragState>
{

	/// <summary>
	/// The instantiator used for the SDCy.
	/// </summary>
	[SerializeField]
	private Instantiator instantiator;

	/// <summary>
	/// The current SDCy instance, plus its SubscriptionProvider for more autonomy.
	/// </summary>
	private SubscriptionProvider card;
	private CardTileEffectRender instance;

	/// <summary>
	/// The camera compat object.
	/// </summary>
	private Camera dragCam;

	protected override void start() {
		instantiator.Instantiate(out instance);
		SubscriptionProvider CardP = instance.GetComponent<SubscriptionProvider>();
		if(CardP != null) {
			card = CardP;
		}
		instance.gameObject.SetActive(false);
		this.dragCam = GetComponentInParent<Camera>();
	
	}

	/// <summary>
	/// Fires only when the model's version changes, so each burst plays once per new drag state
	/// rather than every frame.
	/// </summary>
	protected override void dirtyUpdate() {
		switch(Model.State) {
		case DeckDragState.DragStates.Off:
			instance.gameObject.SetActive(false);
			break;
		case DeckDragState.DragStates.DraggingFromAvailable:
			// The card data is assigned before activation so the instance never shows a frame with
			// the previous card's composition.
			card.Data = Model.DraggingCard.Composition;
			instance.gameObject.SetActive(true);
			instance.BurstFromCard(true);
			break;
		case DeckDragState.DragStates.DraggingFromDeck:
			card.Data = Model.DraggingCard.Composition;
			instance.gameObject.SetActive(true);
			instance.BurstFromTile(true);
			break;
		}
	
	}

	protected override void update() {
		base.update();
		
		// The model is null until a subscription arrives, so the null check guards the first
		// frames.
		if(Model != null && Model.State != DeckDragState.DragStates.Off) {
			Vector3 unpropagated = dragCam.ScreenToWorldPoint(Model.DragPress.Current.Position);
			instance.transform.position = unpropagated;
			// Z is forced to 1 after the world position is set, so the dragged card always sits at
			// the same depth.
			instance.transform.localPosition = instance.transform.localPosition.withZ(1f);
		}
	}
}
