/*
 * Each frame, records the archetype stack of the card renderer under the input cursor, or null
 * when there is no cursor, no renderer there, or the renderer has no model.
 */
using solnerex.core.input;
using hydra.deckeditor;
using UnityEngine;

namespace cardinal.src.deckEditor
{
    /// <summary>
    /// Provides the archetype that the mouse is currently over, if any.
    /// </summary>
    public class MouseOverArchetypeProvider : MonoBehaviour
    {
        public ArchetypeStack MouseOverCard { get; private set; }

        [SerializeField]
        protected bool debugging = false;

        private InputManager input;

        private void Start()
        {
            input = InputManager.Find();
        }

        private void Update()
        {
            InputSample? cursor = input.Cursor;
            // Cleared first, so a card the cursor has left is not reported on the next frame.
            MouseOverCard = null;

            if (cursor.HasValue)
            {
                var renderer = GameObjectUtil.GetComponentFromSample<ArchetypeStackCardRenderer>(cursor.Value);
                if (renderer != null && renderer.Model != null)
                {
                    MouseOverCard = renderer.Model;
                }
            }
        }
    }
}
