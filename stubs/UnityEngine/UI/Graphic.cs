// Stand-in for the game engine's Graphic: a UI element with a colour and material; nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        public virtual Color color { get; set; } = Color.white;

        public virtual Material material { get; set; }

        public bool raycastTarget { get; set; } = true;

        public RectTransform rectTransform { get { return transform as RectTransform; } }

        public Canvas canvas { get { return GetComponentInParent<Canvas>(); } }

        /// <summary>Sets the alpha at once: nothing is drawn, so there is no fade to wait for.</summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            Color c = color;
            c.a = alpha;
            color = c;
        }

        /// <summary>Marks the graphic for a rebuild; the stand-in draws nothing, so there is none to do.</summary>
        public virtual void SetAllDirty()
        {
        }
    }
}
