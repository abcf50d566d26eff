// Stand-in for the game engine's ScrollRect: scrolls its content inside its viewport. The
// normalized position (0 to 1 per axis) is read from and written to the content's place; a drag
// moves the content; a change calls the onValueChanged listeners. There is no inertia.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Maps the normalized position to the content's place within the view as Unity does, but has
    /// no inertia, elasticity or clamping and never updates its scrollbars.
    /// </summary>
    public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public class ScrollRectEvent : UnityEvent<Vector2> { }

        public ScrollRectEvent onValueChanged { get; set; } = new ScrollRectEvent();

        public RectTransform content { get; set; }

        public RectTransform viewport { get; set; }

        public bool horizontal { get; set; } = true;

        public bool vertical { get; set; } = true;

        public Scrollbar horizontalScrollbar { get; set; }

        public Scrollbar verticalScrollbar { get; set; }

        public Vector2 velocity { get; set; }

        private Vector2 dragStart;
        private Vector2 contentStart;

        public void StopMovement()
        {
            velocity = Vector2.zero;
        }

        public Vector2 normalizedPosition
        {
            get { return new Vector2(horizontalNormalizedPosition, verticalNormalizedPosition); }
            set
            {
                setNormalized(value.x, 0);
                setNormalized(value.y, 1);
            }
        }

        public float horizontalNormalizedPosition
        {
            get { return normalized(0); }
            set { setNormalized(value, 0); }
        }

        public float verticalNormalizedPosition
        {
            get { return normalized(1); }
            set { setNormalized(value, 1); }
        }

        private RectTransform viewRect
        {
            get { return viewport != null ? viewport : transform as RectTransform; }
        }

        private static float along(Vector2 v, int axis)
        {
            return axis == 0 ? v.x : v.y;
        }

        // The content's rectangle in the view's space.
        private Rect contentBounds()
        {
            var corners = new Vector3[4];
            content.GetWorldCorners(corners);
            Vector2 min = viewRect.InverseTransformPoint(corners[0]);
            Vector2 max = viewRect.InverseTransformPoint(corners[2]);
            return new Rect(min, max - min);
        }

        private float normalized(int axis)
        {
            if (content == null || viewRect == null)
                return 0f;
            Rect view = viewRect.rect;
            Rect bounds = contentBounds();
            float hidden = along(bounds.size, axis) - along(view.size, axis);
            if (hidden <= 0f)
                return along(view.min, axis) > along(bounds.min, axis) ? 1f : 0f;
            return (along(view.min, axis) - along(bounds.min, axis)) / hidden;
        }

        private void setNormalized(float value, int axis)
        {
            if (content == null || viewRect == null)
                return;
            Rect view = viewRect.rect;
            Rect bounds = contentBounds();
            float hidden = along(bounds.size, axis) - along(view.size, axis);
            float delta = along(view.min, axis) - value * hidden - along(bounds.min, axis);
            if (Mathf.Abs(delta) < 0.01f)
                return;
            Vector3 position = content.localPosition;
            if (axis == 0)
                position.x += delta;
            else
                position.y += delta;
            content.localPosition = position;
            // Listeners are called at once here, whereas Unity calls them in its late update and
            // also zeroes the velocity on that axis.
            onValueChanged.Invoke(normalizedPosition);
        }

        public virtual void OnBeginDrag(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left || !IsActive() || content == null)
                return;
            dragStart = eventData.position;
            contentStart = content.anchoredPosition;
        }

        public virtual void OnDrag(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left || !IsActive() || content == null)
                return;
            // The offset is in screen pixels, not converted into the view's local space as in
            // Unity.
            Vector2 delta = eventData.position - dragStart;
            if (!horizontal)
                delta.x = 0f;
            if (!vertical)
                delta.y = 0f;
            content.anchoredPosition = contentStart + delta;
            onValueChanged.Invoke(normalizedPosition);
        }

        public virtual void OnEndDrag(PointerEventData eventData)
        {
        }
    }
}
