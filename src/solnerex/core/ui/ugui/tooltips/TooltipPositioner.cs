using UnityEngine;

using solnerex.core.layout.screen;

namespace solnerex.core.ui.ugui.tooltips
{
    /// <summary>
    /// Places a tooltip beside its source on the preferred side, takes the other side when it
    /// would overflow the area horizontally, then shifts it to stay inside the area.
    /// </summary>
    public class TooltipPositioner
    {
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

        public TooltipPositioner(RectTransformBounds parent)
        {
            this.parent = parent;
        }

        public int Padding { get; set; }
        public HorizontalBehaviour Horizontal { get; set; }
        public VerticalBehaviour Vertical { get; set; }

        /// <summary>
        /// Does nothing without a source. Works in the canvas space of the area's canvas; an anchor
        /// override on the source is used as is.
        /// </summary>
        public void Position(ITooltipSource source, RectTransform tooltip)
        {
            if (source == null)
            {
                return;
            }
            var canvas = parent.GetComponentInParent<Canvas>();
            Rect sourceRect = RectUtil.GetCanvasRect(source.Bounds, canvas);
            Rect areaRect = RectUtil.GetCanvasRect(parent, canvas);
            Vector2 position, pivot;

            ITooltipAnchorOverride anchorOverride = source.gameObject.GetComponent<ITooltipAnchorOverride>();
            if (anchorOverride != null)
            {
                place(sourceRect, anchorOverride.Anchor, out position, out pivot);
            }
            else
            {
                bool right = Horizontal == HorizontalBehaviour.PreferRight;
                place(sourceRect, anchor(right), out position, out pivot);
                float xMin = position.x - tooltip.sizeDelta.x * pivot.x;
                if (xMin < areaRect.xMin || xMin + tooltip.sizeDelta.x > areaRect.xMax)
                {
                    place(sourceRect, anchor(!right), out position, out pivot);
                }
            }

            Vector2 min = position - Vector2.Scale(tooltip.sizeDelta, pivot);
            Vector2 offset = new Vector2(shift(min.x, tooltip.sizeDelta.x, areaRect.xMin, areaRect.xMax),
                                         shift(min.y, tooltip.sizeDelta.y, areaRect.yMin, areaRect.yMax));

            tooltip.pivot = pivot;
            // The position is in canvas space, so it is set while the tooltip hangs under the
            // canvas; SetParent keeps the world position when it goes back under the area.
            tooltip.SetParent(canvas.transform);
            tooltip.anchoredPosition = position + offset;
            tooltip.SetParent(parent.RectTransform);
        }

        /// <summary>
        /// The shift along one axis that brings [min, min + size] inside [areaMin, areaMax]; one at
        /// least as large as the area is aligned with its min.
        /// </summary>
        private static float shift(float min, float size, float areaMin, float areaMax)
        {
            if (size >= areaMax - areaMin || min < areaMin)
            {
                return areaMin - min;
            }
            return min + size > areaMax ? areaMax - (min + size) : 0;
        }

        private RectAlignmentAnchor.Anchor anchor(bool right)
        {
            switch (Vertical)
            {
                case VerticalBehaviour.AlignTopEdges:
                    return right ? RectAlignmentAnchor.Anchor.RightAlignTopEdges : RectAlignmentAnchor.Anchor.LeftAlignTopEdges;
                case VerticalBehaviour.AlignBottomEdges:
                    return right ? RectAlignmentAnchor.Anchor.RightAlignBottomEdges : RectAlignmentAnchor.Anchor.LeftAlignBottomEdges;
                default:
                    return right ? RectAlignmentAnchor.Anchor.RightCenter : RectAlignmentAnchor.Anchor.LeftCenter;
            }
        }

        /// <summary>
        /// The tooltip's pivot and position for the anchor: out from the source's centre to its
        /// edge plus Padding, then along the edge by half the source.
        /// </summary>
        private void place(Rect source, RectAlignmentAnchor.Anchor anchor, out Vector2 position, out Vector2 pivot)
        {
            Vector2 offset = source.size * 0.5f + new Vector2(Padding, Padding);
            position = source.center + Vector2.Scale(offset, RectAlignmentAnchor.GetPrimaryAlignVector(anchor))
                + Vector2.Scale(source.size * 0.5f, RectAlignmentAnchor.GetSecondaryAlignVector(anchor));
            pivot = RectAlignmentAnchor.GetPrimaryAlignPivot(anchor) + RectAlignmentAnchor.GetSecondaryAlignPivot(anchor);
        }
    }
}
