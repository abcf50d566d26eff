/*
 * Keeps the CursorManager's cursor hidden from Awake until Start finds the InputManager, then each
 * frame shows it only while the input manager's Cursor has a value.
 */
using solnerex.core.input;
using UnityEngine;

namespace solnerex.core.ui
{
    [RequireComponent(typeof(CursorManager))]
    public class InputManagerCursorHider : MonoBehaviour
    {
        private CursorManager cursors = null;
        private InputManager input = null;

        private void Awake()
        {
            this.cursors = GameObjectUtil.GetComponentOrThrow<CursorManager>(gameObject);
            this.cursors.Hide = true;
        }
        
        private void Start()
        {
            this.input = InputManager.Find();
        }

        private void Update()
        {
            this.cursors.Hide = !this.input.Cursor.HasValue;
        }
    }
}
