/*
 * Gives seventeen anchor names for placing an element beside a source screen rectangle, with
 * lookups for alignment vectors and pivots. PositionRelative turns the element's bounds into
 * pixels at a given depth, steps out from the source center along the primary vector by half of
 * both sizes plus padding, and slides along the secondary vector so one pair of edges line up. It
 * then takes away the element's center offset and converts the point back to world space at that
 * depth.
 */
using System;
using UnityEngine;
using solnerex.core.camera;

namespace solnerex.core.layout.screen {

    public static class RectAlignmentAnchor  {

        /// <summary>
        /// The first word names the side of the source the element sits on, and the rest tells
        /// which edges line up or that it is centered. The four corner values give the same vectors
        /// as the matching Top or Bottom edge-aligned values; they differ only in their pivots.
        /// </summary>
        public enum Anchor {

            TopCenter,
            TopAlignRightEdges,
            RightAlignTopEdges,

            RightCenter,
            RightAlignBottomEdges,
            BottomAlignRightEdges,

            BottomCenter,
            BottomAlignLeftEdges,
            LeftAlignBottomEdges,

            LeftCenter,
            LeftAlignTopEdges,
            TopAlignLeftEdges,

            TopLeftCorner,
            TopRightCorner,
            BottomLeftCorner,
            BottomRightCorner,

            Middle

        }

        /// <summary>
        /// Unit direction from the source center toward the element's side; Middle gives zero so
        /// the element is not pushed out. An undeclared enum value throws ArgumentException, as in
        /// the other lookups.
        /// </summary>
        public static Vector2 GetPrimaryAlignVector(Anchor anchor) {
            Vector2 primaryVector;
            switch (anchor) {
                case Anchor.TopCenter:
                case Anchor.TopAlignLeftEdges:
                case Anchor.TopAlignRightEdges:
                case Anchor.TopLeftCorner:
                case Anchor.TopRightCorner:
                    primaryVector = Vector2.up;
                    break;
                case Anchor.RightAlignTopEdges:
                case Anchor.RightCenter:
                case Anchor.RightAlignBottomEdges:
                    primaryVector = Vector2.right;
                    break;
                case Anchor.BottomAlignRightEdges:
                case Anchor.BottomCenter:
                case Anchor.BottomAlignLeftEdges:
                case Anchor.BottomLeftCorner:
                case Anchor.BottomRightCorner:
                    primaryVector = Vector2.down;
                    break;
                case Anchor.LeftAlignBottomEdges:
                case Anchor.LeftCenter:
                case Anchor.LeftAlignTopEdges:
                    primaryVector = Vector2.left;
                    break;
                case Anchor.Middle:
                    primaryVector = Vector2.zero;
                    break;
                default:
                    throw new ArgumentException("Unexpected value: " + anchor);
            }
            return primaryVector;
        }

        /// <summary>
        /// Unit direction along the source edge used to match edges: up or down for Left and Right
        /// values, left or right for Top, Bottom and corner values; centered values and Middle give
        /// zero, leaving the centers aligned.
        /// </summary>
        public static Vector2 GetSecondaryAlignVector(Anchor anchor) {
            Vector2 secondaryVector;
            switch (anchor) {
                case Anchor.RightAlignTopEdges:
                case Anchor.LeftAlignTopEdges:
                    secondaryVector = Vector2.up;
                    break;
                case Anchor.TopAlignRightEdges:
                case Anchor.BottomAlignRightEdges:
                case Anchor.TopRightCorner:
                case Anchor.BottomRightCorner:
                    secondaryVector = Vector2.right;
                    break;
                case Anchor.RightAlignBottomEdges:
                case Anchor.LeftAlignBottomEdges:
                    secondaryVector = Vector2.down;
                    break;
                case Anchor.BottomAlignLeftEdges:
                case Anchor.TopAlignLeftEdges:
                case Anchor.TopLeftCorner:
                case Anchor.BottomLeftCorner:
                    secondaryVector = Vector2.left;
                    break;
                case Anchor.TopCenter:
                case Anchor.RightCenter:
                case Anchor.BottomCenter:
                case Anchor.LeftCenter:
                case Anchor.Middle:
                    secondaryVector = Vector2.zero;
                    break;
                default:
                    throw new ArgumentException("Unexpected value: " + anchor);
            }
            return secondaryVector;
        }

        /// <summary>
        /// Pivot for the primary axis per anchor: Top and Right values and BottomRightCorner give
        /// zero, Bottom values give up, Left values and the left corners give right, TopRightCorner
        /// gives left, and Middle gives (0.5, 0.5).
        /// </summary>
        public static Vector2 GetPrimaryAlignPivot(Anchor anchor) {
            Vector2 primaryPivot;
            switch (anchor) {
                case Anchor.TopCenter:
                case Anchor.TopAlignLeftEdges:
                case Anchor.TopAlignRightEdges:
                    primaryPivot = Vector2.zero;
                    break;
                case Anchor.RightAlignTopEdges:
                case Anchor.RightCenter:
                case Anchor.RightAlignBottomEdges:
                case Anchor.BottomRightCorner:
                    primaryPivot = Vector2.zero;
                    break;
                case Anchor.BottomAlignRightEdges:
                case Anchor.BottomCenter:
                case Anchor.BottomAlignLeftEdges:
                    primaryPivot = Vector2.up;
                    break;
                case Anchor.LeftAlignBottomEdges:
                case Anchor.LeftCenter:
                case Anchor.LeftAlignTopEdges:
                case Anchor.TopLeftCorner:
                case Anchor.BottomLeftCorner:
                    primaryPivot = Vector2.right;
                    break;
                case Anchor.TopRightCorner:
                    primaryPivot = Vector2.left;
                    break;
                case Anchor.Middle:
                    primaryPivot = Vector2.one * .5f;
                    break;
                default:
                    throw new ArgumentException("Unexpected value: " + anchor);
            }
            return primaryPivot;
        }

        /// <summary>
        /// Pivot for the secondary axis: centered Top and Bottom values give x 0.5 and centered
        /// Left and Right values give y 0.5, while edge-aligned values and corners give zero, up or
        /// right.
        /// </summary>
        public static Vector2 GetSecondaryAlignPivot(Anchor anchor) {
            Vector2 secondaryPivot;
            switch (anchor) {
                case Anchor.RightAlignTopEdges:
                case Anchor.LeftAlignTopEdges:
                case Anchor.BottomLeftCorner:
                case Anchor.BottomRightCorner:
                    secondaryPivot = Vector2.up;
                    break;
                case Anchor.RightAlignBottomEdges:
                case Anchor.BottomAlignLeftEdges:
                case Anchor.LeftAlignBottomEdges:
                case Anchor.TopAlignLeftEdges:
                case Anchor.TopLeftCorner:
                case Anchor.Middle:
                    secondaryPivot = Vector2.zero;
                    break;
                case Anchor.TopAlignRightEdges:
                case Anchor.BottomAlignRightEdges:
                case Anchor.TopRightCorner:
                    secondaryPivot = Vector2.right;
                    break;
                case Anchor.TopCenter:
                case Anchor.BottomCenter:
                    secondaryPivot = Vector2.right * .5f;
                    break;
                case Anchor.RightCenter:
                case Anchor.LeftCenter:
                    secondaryPivot = Vector2.up * .5f;
                    break;
                default:
                    throw new ArgumentException("Unexpected value: " + anchor);
            }
            return secondaryPivot;
        }

        /// <summary>
        /// zDepth is used both to scale the element into pixels and as the screen z handed to
        /// ScreenToWorldPoint; paddingInches becomes pixels through ScreenResolution.DPI.
        /// </summary>
        public static Vector3 PositionRelative(ScreenRect source, Bounds element, Transform parent, Anchor anchor, float paddingInches, Camera camera, float zDepth) {

            // Size of the whole screen at the given depth.
            var zSize = camera.CameraSizeAtDepth(zDepth);

            // Ratio for displayed scale at zDepth. This assumes width never scaled.
            var ratio = Screen.height / zSize.y;

            // Size of element in pixels, assuming it is pixel-perfect.
            var size = (Vector2)(element.size * ratio);
            // The bounds center is scaled the same way and is later negated, so the element's
            // center rather than its pivot lands on the target point.
            var center = (Vector2)(element.center * ratio);

            // Both go through the parent's TransformPoint as points, taking on its position,
            // rotation and scale; only x and y are kept.
            size = parent.TransformPoint(size);
            center = parent.TransformPoint(center);

            var padding = paddingInches * ScreenResolution.DPI;

            // The target will be aligned with the provided source view alignment axes:
            var primaryVector = GetPrimaryAlignVector(anchor);
            // Half the element plus half the source plus padding is the center-to-center distance
            // that sets the rects edge to edge with the padding between. For a 200x100 source, a
            // 60x40 element, padding 10 and a Top anchor, the offset is (140, 80), and scaled by
            // up it becomes (0, 80).
            var primaryOffset = size * 0.5f + source.Size * 0.5f + new Vector2(padding, padding);
            var primaryComponent = Vector2.Scale(primaryOffset, primaryVector);

            // The target may also alignment along the other view axes:
            var secondaryVector = GetSecondaryAlignVector(anchor);
            // Half the size difference slides the element so one pair of edges match. Continuing
            // with TopAlignLeftEdges: (70, 30) scaled by left gives (-70, 0), putting the
            // element's left edge on the source's left edge.
            var secondaryOffset = (source.Size - size) * 0.5f;
            var secondaryComponent = Vector2.Scale(secondaryOffset, secondaryVector);

            // The element's pivot offset from its center.
            var pivotCenterOffset = -center;

            // With the source centered at (400, 300) and a zero element center, the example gives
            // the pixel point (330, 380).
            var point = source.Center + primaryComponent + secondaryComponent + pivotCenterOffset;

            // zDepth is passed as the screen z, so the result lies that far from the camera.
            var result = camera.ScreenToWorldPoint(new Vector3(point.x, point.y, zDepth));

            return result;
        }

    }

}
