/*
 * Positions the card being dragged from the match and animates cards back after a drop, on the
 * ClickAndDrag layer. StartDrag sets up the drag layout and updateCards then moves the card toward
 * the cursor each update. EndDrag queues a return animation for cards still in player one's hand
 * or reaction pile. It then clears the drag. Each later updateCards blends each queued card from
 * its drop pose to its normal pose until returnDuration has passed. The mousedOver property keeps
 * exactly one entity's hover flag set while dragging.
 */
using System.Collections.Generic;
using UnityEngine;
using solnerex.core;
using solnerex.core.match;
using solnerex.core.data.composition;
using solnerex.core.data.providers;
using solnerex.core.rendererManagement.configData;
using cardinal.renderer.configData;
using System.Linq;
using cardinal.src.audio;
using cardinal.match.render;
using cardinal.match.selection;
using cardinal.src.match;

[RequireComponent(typeof(DragRotation))]
public class HydraDragToPlay : MatchCardsRequester
{
	#region Entity drag

	[SerializeField]
	private Camera dragCamera;

	private MatchDragSource? draggedCard = null;

	public bool Dragging { get { return draggedCard != null; } }

	public EntityComponent DraggedCard { get { return draggedCard == null ? null : draggedCard.Value.Card; } }

	/// <summary>
	/// Seconds to snap from where the drag start.
	/// </summary>
	[SerializeField]
	private float initialSnap = 0.25f;

	/// <summary>
	/// Seconds to return to where the drag ended.
	/// </summary>
	[SerializeField]
	private float returnDuration = 0.25f;

	/// <summary>
	/// Draggedcard scale factor.
	/// </summary>
	[SerializeField]
	private float draggedScale = 1.3f;

	[SerializeField]
	private string startDragSound = "Button_1";

	[SerializeField]
	private string dragReturningSound = "Card/backintohand";

	private float dragStartTime;

	private readonly List<AnimatingBackCardData> returningCards = new List<AnimatingBackCardData>();

	private HydraSelectionControl selection;

	private Playmat3DSoundPlayer soundPlayer;

	private Bounds cardBounds;

	private ClickAndDragHand dragLayout;

	private HydraMatchData match;

	private EntityComponent _mousedOver;

	/// <summary>
	/// Setting the same entity again does nothing; otherwise the old entity's IsMousedOver is
	/// cleared before the new one's is set.
	/// </summary>
	private EntityComponent mousedOver
	{
		set
		{
			if (_mousedOver != value)
			{
				//deselect the current hover card
				if (_mousedOver != null)
				{
					_mousedOver.GetOne<MatchIndicatorData>().IsMousedOver = false;
				}

				_mousedOver = value;

				//select the current hover card
				if (_mousedOver != null)
				{
					_mousedOver.GetOne<MatchIndicatorData>().IsMousedOver = true;
				}
			}
		}
	}

	#endregion

	#region Initialization

	protected override void start()
	{
		base.start();

		// This fallback must run before applyFieldsToLayout so the layout gets a camera.
		if (dragCamera == null)
		{
			dragCamera = Camera.main;
		}
		DragRotation rot = GameObjectUtil.GetComponentForced<DragRotation>(gameObject);
		dragLayout = new ClickAndDragHand(transform, rot);
		applyFieldsToLayout();


		// Bounds of a sample card are measured once here and reused by every StartDrag call.
		var fauxCards = SampleUtil.GetFauxCard(displayMode, this.transform);
		cardBounds = manager.PrefabProvider.GetBoundsForData(fauxCards.Key, fauxCards.Value);

		selection = HydraSelectionControl.Get();
		DataProvider.Get(out match);
		Finder.FindOrThrow(out soundPlayer);
	}

	#endregion

	#region Position and rendering

	private const MatchCardLayer layer = MatchCardLayer.ClickAndDrag;

	/// <summary>
	/// The start time recorded here drives the initial snap progress in updateCards.
	/// </summary>
	public void StartDrag(MatchDragSource card)
	{
		draggedCard = card;
		dragLayout.StartDrag(cardBounds, card.CursorLocalOffset, card.CursorStart);
		dragStartTime = Time.time;

		soundPlayer.PlayOnEntity(startDragSound, card.Card, true);
	}

	/// <summary>
	/// Does nothing when no drag is active. Cards dropped elsewhere get no return animation.
	/// </summary>
	public void EndDrag()
	{
		if (draggedCard != null)
		{
			//animate back to the hand
			if (draggedCard.Value.Card.Parent == match.Entities.Player1.Hand ||
				draggedCard.Value.Card.Parent == match.Entities.Player1.ReactionPile)
			{
				// The card's ClickAndDrag-layer transform is its pose at the drop, used as the
				// start of the return blend.
				var overrides = SampleUtil.GetCards(MatchCardLayer.ClickAndDrag);
				var card = draggedCard.Value.Card;
				var config = overrides[card.Composition];
				AnimatingBackCardData returningCard = new AnimatingBackCardData(draggedCard.Value.Card, config.Transform);
				returningCards.Add(returningCard);

				soundPlayer.PlayOnEntity(dragReturningSound, returningCard.Card, true);
			}

			draggedCard = null;
			dragLayout.EndDrag();
			mousedOver = null;
		}
	}

	private void applyFieldsToLayout()
	{
		dragLayout.DragCamera = dragCamera;
		dragLayout.DraggedScale = draggedScale;
	}

	protected override void updateCards(IDictionary<DataComposition, VisibilityConfiguration> cards)
	{
		//drag the dragged card to the mouse position
		if (draggedCard != null)
		{
			//place the dragged card in the drag layout
			dragLayout.MousePosition = selection.DragPosition ?? Input.mousePosition;
			var dragConfig = getConfig(cards, draggedCard.Value.Card.Composition);
			GlobalTransform layoutPos = dragLayout.Transforms[0].ToGlobal(this.transform);

			//snap to the drag
			float progress = initialSnap > 0 ? (Time.time - dragStartTime) / initialSnap : 1;
			dragConfig.Transform = GlobalTransform.Lerp(dragConfig.Transform, layoutPos, progress);

			// Update various properties.
			dragConfig.GetOne<ColliderData>().ColliderDisabled = true;
			dragConfig.GetOne<CardAnimationData>().AtRest = false;
			cards[draggedCard.Value.Card.Composition] = dragConfig;

			//moused-over card
			mousedOver = selection.GetMouseEntity();
		}

		//animated back to hand
		{
			// Entries started at or before this time have run a full returnDuration, so each one
			// is dropped after its final pose is applied.
			float startTime = Time.time - returnDuration;
			//iterate backwards so that cards can be removed without disturbing the rest of the list
			for (int i = returningCards.Count - 1; i >= 0; i--)
			{
				var back = returningCards[i];

				// Only cards whose parent is player one's hand keep animating; any other entry is
				// discarded.
				if (back.Card.Parent != match.Entities.Player1.Hand)
				{
					returningCards.RemoveAt(i);
					continue;
				}

				var config = getConfig(cards, back.Card);
				config.GetOne<ColliderData>().ColliderDisabled = true;
				//snap back to the desired position
				float progress = returnDuration > 0 ? (Time.time - back.StartTime) / returnDuration : 1;
				// The blend runs from the drop pose toward the pose the other layers gave this
				// frame.
				config.Transform = GlobalTransform.Lerp(back.InitialTransform, config.Transform, progress);
				config.GetOne<CardAnimationData>().AtRest = false;
				cards[back.Card.Composition] = config;

				if (back.StartTime <= startTime)
				{
					returningCards.RemoveAt(i);
				}
			}
		}
	}

	#endregion

	public override int Layer
	{
		get
		{
			return (int)layer;
		}
	}
}
