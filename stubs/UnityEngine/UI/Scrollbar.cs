// Stand-in for the game engine's UI Scrollbar: a value from 0 to 1 (in steps, when it has them);
// a change calls its onValueChanged listeners.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    /// <summary>
    /// Keeps a value and a handle size, but takes no drag and moves no handle, unlike Unity's
    /// Scrollbar.
    /// </summary>
    public class Scrollbar : Selectable
    {
        public enum Direction
        {
            LeftToRight = 0,
            RightToLeft = 1,
            BottomToTop = 2,
            TopToBottom = 3
        }

        public class ScrollEvent : UnityEvent<float> { }

        public ScrollEvent onValueChanged { get; set; } = new ScrollEvent();

        public Direction direction { get; set; }

        public int numberOfSteps { get; set; }

        private float handleSize = 0.2f;
        private float current;

        public float size
        {
            get { return handleSize; }
            set { handleSize = Mathf.Clamp01(value); }
        }

        public float value
        {
            get
            {
                if (numberOfSteps > 1)
                    return (float)System.Math.Round(current * (numberOfSteps - 1)) / (numberOfSteps - 1);
                return current;
            }
            set
            {
                float old = this.value;
                current = Mathf.Clamp01(value);
                if (this.value != old)
                    onValueChanged.Invoke(this.value);
            }
        }
    }
}
