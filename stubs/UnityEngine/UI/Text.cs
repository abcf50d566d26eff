// Stand-in for the game engine's UI Text: a component that shows a string.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Text : UIBehaviour
    {
        public virtual string text { get; set; }
    }
}
