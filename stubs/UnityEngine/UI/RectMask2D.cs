// Stand-in for the game engine's RectMask2D: clips its children to its rect; nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class RectMask2D : UIBehaviour
    {
        public RectTransform rectTransform { get { return transform as RectTransform; } }
    }
}
