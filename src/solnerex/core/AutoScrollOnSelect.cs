/*
 * Scrolls a ScrollRect's content so that a newly selected item comes into view, but only while the
 * current input module matches a configured type. Start walks up the hierarchy to find the
 * ScrollRect, its viewport and content, and the item's ancestor that sits directly under the
 * content, and caches them for OnSelect. OnSelect maps the item's corners into viewport space. If
 * the item sticks out past an edge, it rewrites the content's anchoredPosition so that this edge
 * lines up with the viewport's edge.
 */
using solnerex.core.input.compositeModule;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace solnerex.core {
    public class AutoScrollOnSelect : UIBehaviour, ISelectHandler {
        private ScrollRect scrollRect;
        private RectTransform scrollRectTransform;
        private RectTransform contentRectTransform;
        private RectTransform itemRectTransform;

        /// <summary>
        /// Compared with EventSystem.current.GetCurrentModuleType(), which gives a
        /// CompositeInputModule's TypeIdentifier or else the module's type name; an empty string
        /// turns the filter off.
        /// </summary>
        [SerializeField]
        private string limitToInputModuleType = "Gamepad";

        // store these in instance to reduce GC allocations
        private readonly Vector3[] cornersScratch = new Vector3[4];
        private readonly Vector2[] convertedCornersScratch = new Vector2[4];

        protected override void Start() {
            base.Start();

            // find the parent viewport of the selected object
            scrollRect = GameObjectUtil.GetComponentOnAncestor<ScrollRect>(transform);
            if(scrollRect != null) {
                // Without a viewport, the ScrollRect's own RectTransform serves as the visible
                // area.
                scrollRectTransform = scrollRect.viewport != null ? scrollRect.viewport.GetComponent<RectTransform>() : scrollRect.GetComponent<RectTransform>();

                if(scrollRect.content != null) {
                    contentRectTransform = scrollRect.content.GetComponent<RectTransform>();
                }
            }

            if(scrollRect == null || scrollRectTransform == null || contentRectTransform == null) {
                // Removes only this component; the null guard in OnSelect makes any selection
                // before the deferred destroy return early.
                Destroy(this);

                return;
            }

            // find the rect transform on this game object that is a child of the scroll rect's content
            itemRectTransform = getContentChildTransformInAncestor(
                GetComponent<RectTransform>(),
                contentRectTransform
            );

            // Null here means walking up from this object never reached the content, so the object
            // is not nested under it.
            if(itemRectTransform == null) {
                throw new System.InvalidOperationException("AutoScrollOnSelect is not valid without a selectable RectTransform parented under a valid ScrollRect.");
            }
        }

        public void OnSelect(BaseEventData eventData) {
            // The fields stay null until Start has run successfully.
            if(scrollRect == null || scrollRectTransform == null || contentRectTransform == null || itemRectTransform == null) {
                return;
            }
            //only applicable for gamepads
            if (limitToInputModuleType != string.Empty && EventSystem.current.GetCurrentModuleType() != limitToInputModuleType) {
                return;
            }

            // get the item's world-space corners
            itemRectTransform.GetWorldCorners(cornersScratch);

            // convert each of the corners to the scrollRect's local space
            for(var i = 0; i < cornersScratch.Length; i++) {
				// A null camera makes world and screen coordinates the same, as on a screen-space
				// overlay canvas.
				var screenPoint = RectTransformUtility.WorldToScreenPoint(null, cornersScratch[i]);
                RectTransformUtility.ScreenPointToLocalPointInRectangle(scrollRectTransform, screenPoint, null, out convertedCornersScratch[i]);
                // Local points are measured from the viewport's pivot; adding size times pivot
                // moves the origin to the bottom-left, e.g. width 400, pivot.x 0.5 turns local x
                // -200 into 0.
                var offset = new Vector2(scrollRectTransform.rect.width * scrollRectTransform.pivot.x, scrollRectTransform.rect.height * scrollRectTransform.pivot.y);

                convertedCornersScratch[i] += offset;
            }
            // set the content panels position so that the item is visible
            var pos = contentRectTransform.anchoredPosition;

            if(scrollRect.horizontal) {
                // Corner 0 is bottom-left, so its x is the item's left edge; x is rebuilt from
                // anchors and offsets, e.g. both anchorMin.x 0 and offsetMin.x 300 give pos.x
                // -300.
                if(convertedCornersScratch[0].x < 0) {
                    pos.x = -(contentRectTransform.anchorMin.x * scrollRectTransform.rect.width)
                        + (itemRectTransform.anchorMin.x * contentRectTransform.rect.width)
                        - itemRectTransform.offsetMin.x;
                } else if(convertedCornersScratch[2].x > scrollRectTransform.rect.width) {
                    // Corner 2 is top-right; this aligns on offsetMax plus the viewport width,
                    // e.g. offsetMax.x 500, width 400 gives -100. An item already inside leaves
                    // pos.x unchanged.
                    pos.x = -(contentRectTransform.anchorMin.x * scrollRectTransform.rect.width)
                        + (itemRectTransform.anchorMin.x * contentRectTransform.rect.width)
                        - itemRectTransform.offsetMax.x
                        + scrollRectTransform.rect.width;
                }
            }

            if(scrollRect.vertical) {
                // Vertical terms use 1 - anchorMax.y, measuring down from the top; an item below
                // the bottom edge aligns on offsetMin and subtracts the viewport height.
                if(convertedCornersScratch[0].y < 0) {
                    pos.y = ((1f - contentRectTransform.anchorMax.y) * scrollRectTransform.rect.height)
                        + ((1f - itemRectTransform.anchorMax.y) * contentRectTransform.rect.height)
                        - itemRectTransform.offsetMin.y
						- scrollRectTransform.rect.height;
                } else if(convertedCornersScratch[2].y > scrollRectTransform.rect.height) {
                    // Item above the top edge, e.g. both anchorMax.y 1 and offsetMax.y -600 give
                    // pos.y 600.
                    pos.y = ((1f - contentRectTransform.anchorMax.y) * scrollRectTransform.rect.height)
                        + ((1f - itemRectTransform.anchorMax.y) * contentRectTransform.rect.height)
                        - itemRectTransform.offsetMax.y;
                }
            }

            contentRectTransform.anchoredPosition = pos;
        }

        /// <summary>
        /// Returns the first transform upward whose parent is contentTransform, which is
        /// rootTransform itself for a direct child; a non-RectTransform parent or the hierarchy
        /// root ends the walk with null.
        /// </summary>
        private static RectTransform getContentChildTransformInAncestor(RectTransform rootTransform, RectTransform contentTransform) {
            if(rootTransform == null) {
                throw new System.ArgumentNullException("rootTransform");
            }

            if(contentTransform == null) {
                throw new System.ArgumentNullException("contentTransform");
            }

            while(rootTransform != null) {
                var nextRootTransform = rootTransform.parent as RectTransform;

                // check if the next parent is the content panel of the scroll rect
                if(nextRootTransform == contentTransform) {
                    return rootTransform;
                }

                rootTransform = nextRootTransform;
            }

            return null;
        }
    }
}
