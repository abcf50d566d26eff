/*
 * Drives a ScrollArea from vertical drags, the mouse wheel and a Scrollbar, and keeps the bar in
 * step with the area. Each Update resizes the bar, and shows or hides it, when the content or view
 * height changes. While a primary vertical drag that started on the area is held, Update also
 * scrolls by the pointer's world-space movement since the last frame. Bar value and scroll
 * position run in opposite directions: the bar value is 1 minus the area's vertical scroll.
 */
using cardinal.src.ui;
using solnerex.core.events;
using solnerex.core.input;
using solnerex.core.input.click;
using solnerex.core.input.drag;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace cardinal.src.cardsScreen
{
    internal class ScrollAreaViewportInputs : MonoBehaviour
    {
        [SerializeField]
        private float scrollSpeed = 1.2f;

        /// <summary>
        /// Multiplier from world-space drag distance to scroll amount; a value of 0 uses the
        /// viewport size times the area's scale instead.
        /// </summary>
        [SerializeField]
        private float dragValue = 70;

        [SerializeField]
        private ScrollArea scrollArea;
        [SerializeField]
        private Scrollbar bar;

        private Camera uiCamera;
        private Press press;
        private Vector3 lastWorldPosition;
        /// <summary>
        /// Starting both caches at -1 makes the first Update size the bar.
        /// </summary>
        private float cachedbounds = -1;
        private float cachedheight = -1;

        private void Start()
        {
            uiCamera = GetComponentInParent<Camera>();
            bar.onValueChanged.AddListener(UpdateViewport);

            scrollArea.transform.AddListener<DragStartedEvent>(OnDragStarted);
            scrollArea.transform.AddListener<DragEndedEvent>(OnDragEnded);
        }

        private void OnDestroy()
        {
            scrollArea.transform.RemoveListener<DragStartedEvent>(OnDragStarted);
            scrollArea.transform.RemoveListener<DragEndedEvent>(OnDragEnded);
        }

        private void Update()
        {
            var boundsHeight = scrollArea.ScrollableBounds.Size.y;
            var viewHeight = scrollArea.Size.y;

            if (cachedbounds != boundsHeight || viewHeight != cachedheight)
            {
                cachedbounds = boundsHeight;
                cachedheight = viewHeight;

                // For example, a view of 400 over bounds of 1000 gives 0.4 and the bar shows;
                // content no taller than the view gives 1 or more and the bar hides.
                bar.size = viewHeight / boundsHeight;
                bar.gameObject.SetActive(bar.size < 1);
            }

            if (press != null)
            {
                var pos = uiCamera.ScreenToWorldPoint(press.Current.Position);
                // Delta is the last position minus the current one, which is why it is negated
                // before scaling.
                var delta = lastWorldPosition - pos;

                Vector2 dragPixels;
                if (dragValue == 0)
                {
                    //Drag value is screen space of viewport, not world space
                    dragPixels = scrollArea.Viewport.Size;
                    dragPixels *= scrollArea.Scale;
                }
                else
                {
                    dragPixels = new Vector2(dragValue, dragValue);
                }

                scrollArea.scrollRelative(new Vector2(-delta.x * dragPixels.x, -delta.y * dragPixels.y));
                lastWorldPosition = pos;
                UpdateScrollbar();
            }
        }

        private void OnDragStarted(DragStartedEvent evt)
        {
            if (ClickUtil.IsDraggingVertically(evt.Press) &&
                ClickUtil.IsPrimaryPress(evt))
            {
                press = evt.Press;
                // Starting from the press-down point counts the movement made before the drag was
                // recognised.
                lastWorldPosition = uiCamera.ScreenToWorldPoint(evt.Press.Down.Position);
            }
        }

        private void OnDragEnded(DragEndedEvent evt)
        {
            // Only the press that started this drag can end it; other drags that end are ignored.
            if (press != null && evt.Press == press)
            {
                press = null;
            }
        }

        public void OnScroll(BaseEventData data)
        {
            // For example, a wheel delta of 1 at speed 1.2 calls scrollRelative with -1.2 on y.
            var yScroll = (data as PointerEventData).scrollDelta.y * scrollSpeed;
            scrollArea.scrollRelative(new Vector2(0, -yScroll));
            UpdateScrollbar();
        }

        private void UpdateViewport(float value)
        {
            scrollArea.Scroll = new Vector2(0, 1 - value);	
        }

        private void UpdateScrollbar()
        {
            // Assigning bar.value raises onValueChanged when the value changes, which runs
            // UpdateViewport with the same position.
            bar.value = 1 - scrollArea.Scroll.y;
        }
    }
}
