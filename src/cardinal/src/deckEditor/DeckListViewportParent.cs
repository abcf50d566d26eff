using UnityEngine;

namespace cardinal.src.deckEditor
{
    /// <summary>
    /// Marks the object holding the viewport that shows the deck list, so effects can place
    /// themselves over the deck's cards.
    /// </summary>
    public class DeckListViewportParent : MonoBehaviour
    {
        [SerializeField]
        private Viewport viewport = null;

        public Viewport Viewport
        {
            get { return viewport; }
        }
    }
}
