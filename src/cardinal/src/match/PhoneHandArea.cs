/*
 * Lays out the local player's hand on phones in one of four pile areas: minimized, large, large
 * slid down, or mulligan. PhoneHandArea turns input into state: a click on the minimized hand
 * maximizes it, and a later press that ends anywhere except on a card of that hand minimizes it
 * again. applyFieldsToLayout copies this state, the mulligan state and the selection's drag and
 * overflow state into PhoneHandLayout. PhoneHandLayout picks the pile area and keeps the extra
 * slide-down pile filled with the same items. Start waits for the match to initialize before it
 * sets active and subscribes to input.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using bronze.utils.input;
using cardinal.cards.data;
using cardinal.src.emotes;
using solnerex.core;
using solnerex.core.data.composition;
using solnerex.core.events;
using solnerex.core.input;
using solnerex.core.input.click;
using solnerex.core.layout;
using solnerex.core.match;
using solnerex.core.rendererManagement;
using UnityEngine;

namespace cardinal.src.match
{
    public class PhoneHandArea : LayoutArea
    {

		[SerializeField]
		private PileArea smallHand;
		[SerializeField]
		private PileArea largeHand;
		[SerializeField]
		private PileArea largeHandSlideDown;
		[SerializeField]
		private PileArea mulliganHand;

		private PhoneHandLayout _Layout;

		private HydraMatchData match;
		private HydraSelectionControl selection;
		private EntityComponent player1Hand;
		private RendererManager rendererManager;
		private InputManager input;
		private Collider smallHandCollider;
		private bool active = false; // wait until everything is initialized
		private bool _maximized = false;
		/// <summary>
		/// The press that opened the hand and the press that began dragging a hand card; when these
		/// presses end, they are not treated as taps outside the hand.
		/// </summary>
		private Press pressOnMinimizedHand;
		private Press cardDragPress;
		private EmoteMenu emoteMenu;

		protected override ILayout layout
		{
			get { return Layout; }
		}

		/// <summary>
		/// Created on first use from the four serialized pile areas, with largeHand serving as the
		/// slide-up large state.
		/// </summary>
		public PhoneHandLayout Layout
		{
			get {
				if(_Layout == null)
				{
					this._Layout = new PhoneHandLayout(smallHand, largeHand, largeHandSlideDown, mulliganHand);
				}
				return _Layout;
			}
		}

		/// <summary>
		/// Setting this also toggles the small hand collider and the emote menu, so both need the
		/// lookups that Start does first.
		/// </summary>
		private bool maximized
		{
			get { return this._maximized; }
			set {
				this._maximized = value;

				// collider should turn off if the player hand is in the larger state.
				smallHandCollider.enabled = !this._maximized;
				emoteMenu.Enabled = !this._maximized;
			}
		}

		IEnumerator Start()
		{
			emoteMenu = Finder.FindOrThrow<EmoteMenu>();
			smallHandCollider = smallHand.GetComponent<Collider>();
			this.selection = HydraSelectionControl.Get();
			this.match = HydraMatchData.Find();
			rendererManager = Finder.FindOrThrow<RendererManager>();
			this.input = InputManager.Find();
			// Polls once per frame. The hand entity and the listeners are set up only after the
			// match reports Initialized, and until then applyFieldsToLayout keeps the hand
			// minimized.
			while ( ! this.match.Initialized)
			{
				yield return null;
			}

			player1Hand = this.match.Entities.Player1.Hand;

			active = true;

			this.input.AddListener<PressEndedEvent>(handlePressEnded);
			rendererManager.transform.AddListener<CardDragStarted>(handleCardDragStart);

			smallHand.transform.AddListener<ClickedEvent>(handleClickOnMinimizedHand);
		}

		void OnDestroy()
		{
			this.input.RemoveListener<PressEndedEvent>(handlePressEnded);
			smallHand.transform.RemoveListener<ClickedEvent>(handleClickOnMinimizedHand);
			rendererManager.transform.RemoveListener<CardDragStarted>(handleCardDragStart);
		}

		private void handlePressEnded(PressEndedEvent ended)
		{
			// While the selection is in overflow, an ending press never minimizes the hand.
			if ( ! this.selection.InOverflow)
			{
				// Skips the release of the click that opened the hand, which would otherwise close
				// it at once, and the release of a drag that started on a hand card.
				if (ended.Press != pressOnMinimizedHand  &&
				    ended.Press != cardDragPress)
				{
					DataComposition cardData;
					EntityComponent entity;
					// Minimizes unless the release hit a card whose entity belongs to player 1's
					// hand.
					if ( ! pressOnCard(ended.Press.Up, out cardData) ||
					     ! cardData.TryGetOne(out entity) ||
					     entity.Parent != player1Hand)
					{
						this.maximized = false;
					}
				}
			}
		}

		private void handleClickOnMinimizedHand(ClickedEvent clickEvt)
		{
			this.pressOnMinimizedHand = clickEvt.Press;
			this.maximized = true;
		}

		private void handleCardDragStart(CardDragStarted dragEvt)
		{
			// Only drags of cards from player 1's hand are remembered; the end of any other drag
			// still minimizes the hand.
			if (player1Hand == dragEvt.Card.GetOne<EntityComponent>().Parent)
			{
				cardDragPress = dragEvt.Press;
			}
		}

		/// <summary>
		/// Returns the data of the first hit transform that has a CardClickDispatcher found through
		/// GetComponentOnAncestor. It returns false when there is no sample, no hit, no dispatcher,
		/// or dispatcher data that is null.
		/// </summary>
		private bool pressOnCard(InputSample? sample, out DataComposition cardData)
		{
			cardData = null;
			if (sample.HasValue)
			{
				var hit = sample.Value.Hit;
				if (hit.HasValue)
				{
					foreach( var transform in hit.Value.Transforms)
					{
						CardClickDispatcher cardDispatcher = transform.GetComponentOnAncestor<CardClickDispatcher>();
						if (cardDispatcher != null)
						{
							cardData = cardDispatcher.Data;
							break;
						}
					}
				}
			}

			return cardData != null;
		}

		protected override void applyFieldsToLayout()
		{
			if (this.active) {
				// Uses the mulligan layout only while the match is initialized and its mulligan is
				// active and not minimized. The hand slides down during a reorder drag or an
				// overflow.
				this.Layout.IsMulligan = match != null && match.Initialized && match.Mulligan.Active && ! match.Mulligan.Minimized;
				bool isReordering = this.selection.DragMode != ClickAndDragAnimator.DragMode.NONE;
				this.Layout.IsLarge = this.maximized;
				this.Layout.SlideDown = isReordering || this.selection.InOverflow;
			}
			else { // if not active, lay out as a minimized hand
				this.Layout.IsMulligan = false;
				this.Layout.IsLarge = false;
				this.Layout.SlideDown = false;
			}
		}
	}

    public class PhoneHandLayout : HandLayout
    {
		private readonly PileArea largeSlideDown;
		private bool isLarge = false;
		private bool slideDown = false;

		/// <summary>
		/// largeSlideDown is kept here because the base knows only the other three areas.
		/// </summary>
		public PhoneHandLayout(PileArea minimized, PileArea largeSlideUp, PileArea largeSlideDown, PileArea mulliganHand) : base(minimized, largeSlideUp, mulliganHand, Int32.MaxValue)
		{
			this.largeSlideDown = largeSlideDown;
		}

		/// <summary>
		/// These setters mark the layout dirty only when the value actually changes, so assigning
		/// the same value every frame does not dirty it again.
		/// </summary>
		public bool IsLarge
		{
			set {
				if (this.isLarge != value) {
					this.isLarge = value;
					markDirty();
				}
			}
		}

		public bool SlideDown
		{
			set {
				if (this.slideDown != value) {
					this.slideDown = value;
					markDirty();
				}
			}
		}

		/// <summary>
		/// Each SetItems overload and ClearItems passes the items to the base areas and then to
		/// largeSlideDown, so that area needs no separate refill when it is switched in.
		/// </summary>
		public override void SetItems(IList<Bounds> contents) {
			base.SetItems(contents);
			largeSlideDown.SetItems(contents);
		}

		public override void SetItems(IEnumerable<Bounds> contents) {
			base.SetItems(contents);
			largeSlideDown.SetItems(contents);
		}

		public override void SetItems(IList<MonoBounds> contents) {
			base.SetItems(contents);
			largeSlideDown.SetItems(contents);
		}

		public override void SetItems(IEnumerable<MonoBounds> contents) {
			base.SetItems(contents);
			largeSlideDown.SetItems(contents);
		}

		public override void ClearItems() {
			base.ClearItems();
			largeSlideDown.ClearItems();
		}

		/// <summary>
		/// Mulligan takes precedence over size, and slideDown matters only when the hand is large.
		/// Example: outside mulligan, IsLarge and SlideDown both true select largeSlideDown, while
		/// IsLarge false selects smallHand whatever SlideDown is.
		/// </summary>
		protected override PileArea currentLayout {
			get {
				if (IsMulligan) {
					return mulliganHand;
				} else if (isLarge) {
					if (slideDown) {
						return largeSlideDown;
					} else {
						return largeHand;
					}
				} else {
					return smallHand;
				}
			}
		}

		/// <summary>
		/// Adds largeSlideDown's version so that a change to that area also changes the layout's
		/// Version.
		/// </summary>
		public override ulong Version {
			get {
				return base.Version + largeSlideDown.Version;
			}
		}

    }
}
