using UnityEngine;

namespace hydra.deckeditor
{
    /// <summary>
    /// Shows the deck editor's mouse cursor while enabled, and the system cursor again when
    /// disabled.
    /// </summary>
    public class DeckEditorCursors : MonoBehaviour
    {
        [SerializeField]
        private Texture2D cursor;

        [SerializeField]
        private Vector2 hotspot;

        private void OnEnable()
        {
            Cursor.SetCursor(cursor, hotspot, CursorMode.Auto);
        }

        private void OnDisable()
        {
            Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
        }
    }
}
