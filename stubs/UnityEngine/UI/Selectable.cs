// Stand-in for the game engine's Selectable: a UI control that can be selected and pressed.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;

        public bool IsInteractable()
        {
            return interactable;
        }
    }
}
