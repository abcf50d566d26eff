/*
 * Places a tooltip RectTransform beside the visible screen area of a tooltip source, working in
 * the coordinate space of the parent's Canvas. Position picks an anchor, computes a position and
 * pivot with getScreenInfo, then clamps the resulting rect inside the parent's visible area. The
 * anchor comes from a TooltipAnchorOverride on the source, or else from the Horizontal and
 * Vertical settings via getAnchors, with a mirrored fallback when the preferred side overflows
 * horizontally.
 */
using UnityEngine;

using cardinal.layout;

using solnerex.core.layout.screen;


namespace cardinal.src.ui.tooltips
{
    public class DefaultUGUITooltipPositioner
    {
        /// <summary>
        /// Its visible rect confines the tooltip, its ancestor Canvas defines the coordinate space,
        /// and its RectTransform becomes the tooltip's final parent.
        /// </summary>
        private readonly RectTransformBounds parent;

        public enum HorizontalBehaviour
        {
            PreferRight,
            PreferLeft,
        }

        public enum VerticalBehaviour
        {
            Center,
            AlignTopEdges,
            AlignBottomEdges,
        }

        public DefaultUGUITooltipPositioner(RectTransformBounds parent)
        {
            this.parent = parent;
        }

        /// <summary>
        /// Canvas-space gap added on both axes between the source edge and the tooltip.
        /// </summary>
        public int Padding { get; set; }

        public HorizontalBehaviour Horizontal { get; set; }
        public VerticalBehaviour Vertical { get; set; }

        public void Position(solnerex.core.ui.tooltips.ITooltipSource source, RectTransform tooltip)
        {
            var canvas = parent.GetComponentInParent<Canvas>();

            // A null source leaves the tooltip untouched.
            if (source != null)
            {
                var sourceScreenRect = RayUtil.GetLargestVisibleScreenRect(source.Bounds);
                var sourceCanvasRect = RectUtil.ScreenRectToCanvasRect(sourceScreenRect, canvas);
                // The parent's visible rect, converted the same way, is the area the tooltip is
                // kept inside.
                var canvasScreenRect = RayUtil.GetLargestVisibleScreenRect(parent);
                var canvasCanvasRect = RectUtil.ScreenRectToCanvasRect(canvasScreenRect, canvas);
                Rect canvasRect;
                Vector2 position, pivot;

                TooltipAnchorOverride anchorOverride = source.gameObject.GetComponent<TooltipAnchorOverride>();
                // An override anchor is used as is, with no fallback; only the shared clamp below
                // applies.
                if (anchorOverride != null)
                {
                    getScreenInfo(sourceCanvasRect, anchorOverride.Anchor, tooltip, out position, out pivot);
                    canvasRect = new Rect();
                    // Lower-left corner is position minus size scaled by pivot, e.g. position
                    // (50,300), size (200,100), pivot (0,0.5) gives corner (50,250).
                    canvasRect.position = position - Vector2.Scale(tooltip.sizeDelta, pivot);
                    canvasRect.size = tooltip.sizeDelta;
                }
                else
                {
                    RectAlignmentAnchor.Anchor preferred, fallback;
                    getAnchors(out preferred, out fallback);

                    getScreenInfo(sourceCanvasRect, preferred, tooltip, out position, out pivot);
                    canvasRect = new Rect();
                    canvasRect.position = position - Vector2.Scale(tooltip.sizeDelta, pivot);
                    canvasRect.size = tooltip.sizeDelta;

                    // Only horizontal overflow triggers the mirrored anchor; the fallback result
                    // is not re-checked and vertical overflow is left to the clamp.
                    if ((canvasRect.xMax > canvasCanvasRect.xMax) || (canvasRect.xMin < canvasCanvasRect.xMin))
                    {
                        getScreenInfo(sourceCanvasRect, fallback, tooltip, out position, out pivot);
                        // Size is unchanged, so only the position is recomputed.
                        canvasRect.position = position - Vector2.Scale(tooltip.sizeDelta, pivot);
                    }
                }

                Vector2 offsetVector;
                repositionRectWithinRect(canvasRect, canvasCanvasRect, out offsetVector);

                tooltip.pivot = pivot;
                // With SetParent keeping world placement by default, the anchoredPosition is set
                // while under the canvas and then carried over to the parent.
                tooltip.SetParent(canvas.transform);
                tooltip.anchoredPosition = position + offsetVector;
                tooltip.SetParent(parent.RectTransform);
            }
        }

        /// <summary>
        /// Per axis, an element at least as large as the bounds gets its min edge aligned to the
        /// bounds' min edge; otherwise it is shifted by its overflow. E.g. bounds x 0..800, element
        /// x 750..950 gives offset.x -150.
        /// </summary>
        private static void repositionRectWithinRect(Rect element, Rect bounds, out Vector2 offset)
        {
            offset = Vector2.zero;
            if (element.size.x >= bounds.size.x)
            {
                offset.x = bounds.position.x - element.position.x;
            }
            else if (element.xMin < bounds.xMin)
            {
                offset.x = bounds.xMin - element.xMin;
            }
            else if (element.xMax > bounds.xMax)
            {
                offset.x = bounds.xMax - element.xMax;
            }

            if (element.size.y >= bounds.size.y)
            {
                offset.y = bounds.position.y - element.position.y;
            }
            else if (element.yMin < bounds.yMin)
            {
                offset.y = bounds.yMin - element.yMin;
            }
            else if (element.yMax > bounds.yMax)
            {
                offset.y = bounds.yMax - element.yMax;
            }
        }

        /// <summary>
        /// PreferRight uses right-side anchors with left fallbacks; any other Horizontal value
        /// mirrors this. Center and any unlisted Vertical value use the side-centred anchors.
        /// </summary>
        private void getAnchors(out RectAlignmentAnchor.Anchor preferred, out RectAlignmentAnchor.Anchor fallback)
        {
            if (Horizontal == HorizontalBehaviour.PreferRight)
            {
                switch (Vertical)
                {
                    case VerticalBehaviour.AlignTopEdges:
                        preferred = RectAlignmentAnchor.Anchor.TopRight;
                        fallback = RectAlignmentAnchor.Anchor.TopLeft;
                        break;

                    case VerticalBehaviour.AlignBottomEdges:
                        preferred = RectAlignmentAnchor.Anchor.BottomRight;
                        fallback = RectAlignmentAnchor.Anchor.BottomLeft;
                        break;

                    default:
                        preferred = RectAlignmentAnchor.Anchor.Right;
                        fallback = RectAlignmentAnchor.Anchor.Left;
                        break;
                }
            }
            else
            {
                switch (Vertical)
                {
                    case VerticalBehaviour.AlignTopEdges:
                        preferred = RectAlignmentAnchor.Anchor.TopLeft;
                        fallback = RectAlignmentAnchor.Anchor.TopRight;
                        break;

                    case VerticalBehaviour.AlignBottomEdges:
                        preferred = RectAlignmentAnchor.Anchor.BottomLeft;
                        fallback = RectAlignmentAnchor.Anchor.BottomRight;
                        break;

                    default:
                        preferred = RectAlignmentAnchor.Anchor.Left;
                        fallback = RectAlignmentAnchor.Anchor.Right;
                        break;
                }
            }
        }

        /// <summary>
        /// Position is the source centre moved by half the source size plus Padding along the
        /// primary vector, plus half the source size along the secondary vector. E.g. a 100x40
        /// source with Padding 8 gives offset (58,28) and tooltipExt (50,20).
        /// </summary>
        private void getScreenInfo(Rect source, RectAlignmentAnchor.Anchor anchor, RectTransform tooltip, out Vector2 position, out Vector2 pivot)
        {
            Vector2 anchorAlignVector = RectAlignmentAnchor.GetPrimaryAlignVector(anchor);
            Vector2 offset = source.size * 0.5f + new Vector2(Padding, Padding);

            Vector2 tooltipExt = source.size * 0.5f;
            Vector2 tipAlignVector = RectAlignmentAnchor.GetSecondaryAlignVector(anchor);

            position = source.center + Vector2.Scale(offset, anchorAlignVector) + Vector2.Scale(tooltipExt, tipAlignVector);
            pivot = RectAlignmentAnchor.GetPrimaryAlignPivot(anchor) + RectAlignmentAnchor.GetSecondaryAlignPivot(anchor);
        }
    }
}
