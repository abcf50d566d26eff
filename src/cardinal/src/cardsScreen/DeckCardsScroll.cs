/*
 * Passes each deck-cards model it receives to the ScrollCardArea on its own game object, and acts
 * as a deck-side drop zone that exposes a serialized scroll prefab.
 */
using cardinal.src.cardsScreen.data;
using cardinal.src.cardsScreen.paging;
using solnerex.core.deck;
using hydra.deckeditor.data;
using UnityEngine;

namespace cardinal.src.cardsScreen
{
    public class DeckCardsScroll : Subscriber<DeckCards>, IDeckEditorDropZone
    {
        [SerializeField] private LayoutAreaScroll scrollPrefab;
        private ScrollCardArea area;

        private void Awake()
        {
            // Throws if the object has no ScrollCardArea, so modelChanged can assign to area.
            area = GameObjectUtil.GetComponentOrThrow<ScrollCardArea>(gameObject);
        }

        protected override void modelChanged()
        {
            base.modelChanged();
            area.Model = model;
        }

        public LayoutAreaScroll GetPrefab()
        {
            return scrollPrefab;
        }

        bool IDeckEditorDropZone.IsDeck
        {
            // Marks this zone as the deck side, as opposed to the collection side.
            get { return true; }
        }
    }
}
