/*
 * Drives the single shared content renderer in the deck editor from the hovered source that a
 * markup watcher reports. Start deactivates the renderer and points every handler at it. Update
 * acts only when the source differs from last frame: it clears the source of every other handler,
 * passes the new source to the matching handler and moves the renderer under that handler. When no
 * handler matches, it deactivates the renderer. While a drag is in progress, the source counts as
 * null.
 */
using cardinal.src.cardsScreen;
using solnerex.core;
using solnerex.core.data.composition;
using solnerex.core.ui.moz;
using solnerex.core.ui.moz.implementations;
using UnityEngine;

namespace cardinal.src.ui.moz
{
	public class DeckEditorMozController : MonoBehaviour
	{
		#region UnitySerializedFields
		[SerializeField]
		private MozMarkupWatcher sourceWatcher;

		[SerializeField]
		private CardinalMozContentRenderer contentRenderer;
		[SerializeField]
		private CardinalMozContentHandler cardStackMoz;
		[SerializeField]
		private CardinalMozContentHandler deckTileMoz;
		[SerializeField]
		private CardinalMozContentHandler defaultMoz;

		#endregion UnitySerializedFields

        private IMozSource lastFrameSource;
        private CardinalMozContentHandler[] cachedMozHandlerList;
        private DragProvider drag;

        #region MonobehaviourMethods
		private void Start()
		{
            Finder.FindOrThrow(out drag);
			contentRenderer.Deactivate();

			foreach (var handler in GetAllHandlers())
			{
				handler.CurrentContent = contentRenderer;
			}
		}

		private void Update()
		{
            // Treating a drag as no source hides the content for the whole drag, and the first
            // frame after the drag ends counts as a change.
            var currentSource = drag.IsDragging? null : sourceWatcher.CurrentMozSource;
            
			if (currentSource != lastFrameSource)
			{
				CardinalMozContentHandler mozHandler = GetHandlerForSource(currentSource);

				foreach (var otherHandler in GetAllHandlers())
				{
					if (otherHandler == mozHandler)
					{
						continue;
					}

					otherHandler.CurrentSource = null;
				}

				if (mozHandler != null)
				{
					mozHandler.CurrentSource = currentSource;

					// Passing true keeps the renderer's world position while it is reparented.
					contentRenderer.transform.SetParent(mozHandler.transform, true);
				}
				else
				{
					contentRenderer.Deactivate();
				}
			}

			lastFrameSource = currentSource;
		}
        #endregion MonobehaviourMethods
        #region HelperMethods
		private CardinalMozContentHandler GetHandlerForSource(IMozSource mozSource)
		{
			// Only stack markups with an IgnoredByOverlayMozMarkup on themselves or an ancestor
			// get a handler; anything else yields null, which hides the content.
			if (mozSource is MozDeckEditorStackMarkup markup &&
                markup.gameObject.GetComponentInParent<IgnoredByOverlayMozMarkup>() != null)
			{
				switch (markup.StackType)
				{
					case StackType.CardStack: return cardStackMoz;
					case StackType.TileInDeck: return deckTileMoz;
					// Stack types that have no handler of their own use defaultMoz.
					default: return defaultMoz;
				}
			}

			return null;
		}

		private CardinalMozContentHandler[] GetAllHandlers()
		{
			// Built once from the serialized fields, so later reassignments of those fields are
			// not reflected here.
			if(cachedMozHandlerList == null)
			{
				cachedMozHandlerList = new CardinalMozContentHandler[]
				{
					cardStackMoz,
					deckTileMoz,
					defaultMoz
				};
			}

			return cachedMozHandlerList;
		}
        #endregion HelperMethods
	}
}
