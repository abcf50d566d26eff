// Stand-in for the game engine's LayoutGroup: the base of the components that lay out their
// children; the settings are kept, no layout is computed here.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class LayoutGroup : UIBehaviour
    {
        public RectOffset padding { get; set; } = new RectOffset();

        public TextAnchor childAlignment { get; set; }
    }
}
