/*
 * Awake subscribes to the ScrollRect's value changes and OnDestroy removes that listener. Each
 * scroll event recomputes the page from the normalized horizontal position. The event fires only
 * when the page differs from the last one reported, and because lastPage starts at -1, the first
 * scroll always reports.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace solnerex.core.ui.scrollRect
{
    // Pages the horizontal ScrollRect on the same object: one page per viewport width of content.
    // Tells its listeners whenever the page under the viewport changes.
    [RequireComponent(typeof(ScrollRect))]
    public class ScrollSnap : MonoBehaviour
    {
        public event Action<int> onPageChange;

        ScrollRect scrollRect;
        int lastPage = -1;

        void Awake()
        {
            scrollRect = GetComponent<ScrollRect>();
            scrollRect.onValueChanged.AddListener(onScrolled);
        }

        void OnDestroy()
        {
            scrollRect.onValueChanged.RemoveListener(onScrolled);
        }

        public int NumPages()
        {
            // Falls back to this object's own rect when the ScrollRect has no viewport.
            RectTransform viewport = scrollRect.viewport != null ? scrollRect.viewport : (RectTransform)transform;
            float width = viewport.rect.width;
            // Content 2500 wide in a 1000-wide viewport gives ceil(2.5) = 3 pages; a zero-width
            // viewport counts as one page.
            return width > 0 ? Math.Max(1, Mathf.CeilToInt(scrollRect.content.rect.width / width)) : 1;
        }

        public int CurrentPage()
        {
            // With 3 pages, position 0.6 gives round(0.6 × 2) = round(1.2) = page 1; with one page
            // the result is always 0.
            return Mathf.RoundToInt(scrollRect.horizontalNormalizedPosition * (NumPages() - 1));
        }

        void onScrolled(Vector2 position)
        {
            int page = CurrentPage();
            if (page != lastPage)
            {
                lastPage = page;
                if (onPageChange != null)
                {
                    onPageChange(page);
                }
            }
        }
    }
}
