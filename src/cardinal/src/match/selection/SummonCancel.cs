/*
 * Places an animated cancel control over the source card of an ongoing selection and forwards
 * presses to that selection. The renderer calls updateCards with each card's visibility
 * configuration; the control is shown only when the selection allows cancelling, IgnoreFirst is
 * set, the source card is in play and its animation is at rest, and is hidden otherwise. start
 * must run before updateCards, since it finds the selection, entity provider and parent canvas.
 */
namespace cardinal.src.match.selection {
	using System.Collections.Generic;
	using cardinal.renderer.configData;
	using hydra.match.data;
	using solnerex.core;
	using solnerex.core.data;
	using solnerex.core.data.composition;
	using solnerex.core.match;
	using solnerex.core.match.data;
	using solnerex.core.rendererManagement;
	using solnerex.core.rendererManagement.configData;
	using solnerex.core.ui.moz;
	using UnityEngine;

	public class SummonCancel : RenderRequester {
	 
		#region Fields
		[SerializeField]
		private RectTransform root = null;

		[SerializeField]
		private Animator animator = null;

		private HydraSelectionControl selection;
		private EntitiesProvider entities;
		private Canvas canvas;
		/// <summary>
		/// Null until the first setShow, so the hide from awake reaches the animator; after that
		/// the animator is only touched when the value changes.
		/// </summary>
		private bool? previousShow = null;
		#endregion
	

		#region RenderRequester overrides
		public override int Layer {
			get { return 7; }
		}
		#endregion


		#region MonoBehaviour overrides
		protected override void awake() {
			base.awake();
			this.setShow(false);
		}

		protected override void start() {
			base.start();
			this.selection = Finder.FindOrThrow<HydraSelectionControl>();
			this.entities = Finder.FindOrThrow<EntitiesProvider>();
			this.canvas = this.GetComponentInParent<Canvas>();
		}
		#endregion


		#region RenderRequester overrides and stuff
		protected override void updateCards(IDictionary<DataComposition, VisibilityConfiguration> cards) {
			const bool SHOW_COSTS = true;
			EntityID sourceID = this.selection.Buttons.AllowCancel && this.selection.IgnoreFirst ? this.selection.SourceID : null;
			VisibilityConfiguration cardToShow = null;

			if (sourceID != null) {
				var card = this.entities.Entities[sourceID];
				InPlayData inPlay;
				if (card.TryGetOne(out inPlay) && inPlay.Value == SHOW_COSTS) {
					cardToShow = cards[card];
					// While the card is animating the control stays hidden; it reappears on a
					// later update once AtRest is true.
					if(!cardToShow.GetOne<CardAnimationData>().AtRest) {
						cardToShow = null;
					}
				}
			}

			if(cardToShow == null) {
				this.setShow(false);
			}
			else {
				this.updateRenderer(cardToShow);
			}
		}
		#endregion

		#region Actions
		public void Cancel()
		{
			selection.Cancel();
		}
		#endregion


		#region Geometry
		private EntityID getEntity() {
			return this.selection.Buttons.AllowCancel ? this.selection.SourceID : null;
		}

		private void updateRenderer(VisibilityConfiguration config) {
			var position = config.Transform.position;
			var screenPosition = Camera.main.WorldToScreenPoint(position);
			var localPointInCanvas = MozUtil.ScreenPointToCanvasPoint((Vector2) screenPosition, this.canvas);
			// The converted point is local to the canvas, so root is moved under the canvas to set
			// anchoredPosition there; Unity's parent assignment and SetParent both keep world
			// position by default, so the spot survives moving back to the original parent.
			var parent = this.root.parent;
			this.root.parent = this.canvas.transform;
			this.root.anchoredPosition = localPointInCanvas;
			this.root.SetParent(parent);
			this.setShow(true);
		}
		#endregion


		#region Animation
		private void setShow(bool newShow) {
			if (this.previousShow != newShow) {
				this.previousShow = newShow;
				if (newShow) {
					this.show();
				} else {
					this.hide();
				}
			}
		}

		private void show() {
			this.animator.SetBool("Show", true);
		}

		private void hide() {
			this.animator.SetBool("Show", false);
		}
		#endregion
	}
}
