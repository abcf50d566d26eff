/*
 * Moves a prompt panel next to the card that is the current selection's source, or back to its
 * default place. selectionVersion rises when the source entity ID or its parent changes.
 * positionedAtDefaultVersion records the version last handled at a card, so projecting the card
 * into canvas space happens once per change. Each update then clamps the stored position
 * horizontally so that the fitter stays inside the parent rect. The panel width switches between
 * defaultWidth and cardWidth.
 */
using solnerex.core;
using solnerex.core.data.composition;
using solnerex.core.match;
using solnerex.core.rendererManagement;
using solnerex.core.rendererManagement.configData;
using hydra.match;
using UnityEngine;
using ConfigDictionary = System.Collections.Generic.IDictionary< solnerex.core.data.composition.DataComposition, solnerex.core.rendererManagement.configData.VisibilityConfiguration >;

namespace cardinal.src.match.UI {
	public class PromptPositioner : RenderRequester {
		[SerializeField]
		private PromptFitter fitter;

		[SerializeField]
		private CardAnchor anchor;

		[SerializeField]
		private float defaultWidth = 900;

		[SerializeField]
		private float cardWidth = 300;

		private Vector2 defaultPosition;
		private EntityComponent entity;
		private HydraMatchData sequenceModel;
		private Camera mainCamera, uiCamera;

		private EntityID _entityID;
		private EntityID entityID {
			get => _entityID;
			// Assigning a different ID bumps selectionVersion, which forces a reposition on the
			// next update.
			set {
				if ( _entityID != value ) {
					_entityID = value;
					selectionVersion++;
				}
			}
		}

		private RectTransform cachedTransform;
		private RectTransform parentTransform;
		private RectTransform fitterTransform;
		private ulong selectionVersion;
		/// <summary>
		/// Value selectionVersion had when the panel was last handled for a card.
		/// </summary>
		private ulong positionedAtDefaultVersion;
		/// <summary>
		/// Parent of the source seen at the last update, used to notice when the source moves.
		/// </summary>
		private EntityComponent lastSeenParent;

		private HydraSelectionControl selection;
		private RenderProvider renderProvider;
		private Vector2? desiredPos;

		#region Interface

		private enum CardAnchor {
			Bottom,
			Top
		}

		private readonly int layer = 1;
		public override int Layer => layer;

		protected override void start() {
			renderProvider = Finder.FindOrThrow< RenderProvider >();
			// The anchored position at startup is the default place the panel returns to.
			defaultPosition = ( ( RectTransform )transform ).anchoredPosition;
			sequenceModel = HydraMatchData.Find();
			uiCamera = GetComponentInParent< Canvas >().worldCamera;
			mainCamera = Camera.main;
			cachedTransform = ( RectTransform )transform;
			parentTransform = transform.parent.GetComponent< RectTransform >();
			fitterTransform = fitter.GetComponent< RectTransform >();
			Finder.FindOrThrow< HydraSelectionControl >( out selection );
		}

		private void updateEntity() {
			entityID = selection.SourceID;
			if ( entityID != null ) {
				// An ID missing from the entity table leaves entity null.
				sequenceModel.Entities.All.TryGetValue( entityID, out entity );
			} else {
				entity = null;
			}
		}

		protected override void updateCards( ConfigDictionary cards ) {
			updateEntity();
			// A source moving to another parent counts as a new selection, so the panel follows
			// it.
			if ( entity != null && entity.Parent != lastSeenParent ) {
				lastSeenParent = entity.Parent;
				selectionVersion++;
			}

			if ( positionedAtDefaultVersion != selectionVersion ) {
				// No source, or a source in hand, puts the panel at its default place with the
				// default width. The version is not recorded in this branch, so the reset repeats
				// on every update until the next change.
				if ( entity == null || entity.Parent.IsHand() ) {
					desiredPos = null;
					cachedTransform.anchoredPosition = defaultPosition;
					setWidth( true );
				} else {
					var config = getConfig( cards, entity );
					// The card is placed when it is shown itself, or when it sits on a card whose
					// configuration is shown.
					if ( config.Show || ( entity.Parent.IsCard() && cards.TryGetValue( entity.Parent, out var parentConfig ) && parentConfig.Show ) ) {
						var bounds = renderProvider.GetBoundsForData( entity, config );
						// The bounds are recentred on the card's render position. Top or Bottom
						// then moves the point along world z by half the bounds depth.
						bounds.center = config.Transform.position;
						var pos = bounds.center;
						switch ( anchor ) {
							case CardAnchor.Top:
								pos = bounds.center.plusZ( bounds.extents.z );
								break;
							case CardAnchor.Bottom:
								pos = bounds.center.plusZ( -bounds.extents.z );
								break;
						}
						// The point is projected to the screen with the main camera, then into the
						// parent's local space with the canvas camera.
						var screenPt = ( Vector2 )mainCamera.WorldToScreenPoint( pos );
						RectTransformUtility.ScreenPointToLocalPointInRectangle( transform.parent as RectTransform, screenPt, uiCamera, out var localPt );
						setWidth( false );
						desiredPos = localPt;
						cachedTransform.anchoredPosition = localPt;
					} else {
						// If the card is hidden, desiredPos is cleared and the panel stays where
						// it is.
						desiredPos = null;
					}

					positionedAtDefaultVersion = selectionVersion;
				}
			}

			// Clamping example: a parent rect from -960 to 960 and a fitter 300 wide give a
			// halfWidth of 150. A desired x of 900 reaches 1050, which is past 960, so x becomes
			// 810.
			if ( desiredPos.HasValue ) {
				var pos = desiredPos.Value;

				//Assert that we're in the bounds
				var halfWidth = fitterTransform.rect.width * 0.5f;
				var rect = parentTransform.rect;

				if ( pos.x + halfWidth > rect.xMax ) {
					pos.x = rect.xMax - halfWidth;
				} else if ( pos.x - halfWidth < rect.xMin ) {
					pos.x = rect.xMin + halfWidth;
				}

				// The position is written only on an approximate change, so a settled panel is not
				// reassigned every update.
				if ( !cachedTransform.anchoredPosition.Approximately( pos ) ) {
					cachedTransform.anchoredPosition = pos;
				}
			}
		}

		private void setWidth( bool useDefault ) {
			fitter.SetMaxHorizontal( useDefault ? defaultWidth : cardWidth );
		}

		#endregion
	}
}
