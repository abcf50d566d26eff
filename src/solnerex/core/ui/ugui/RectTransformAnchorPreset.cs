/*
 * Read-only set of anchor and offset values for a RectTransform. FullStretch gives anchors from
 * (0,0) to (1,1) with zero offsets, which fills the parent rectangle.
 */
using UnityEngine;

namespace solnerex.core.ui.ugui
{

    public struct RectTransformAnchorPreset
    {
        public readonly Vector2 AnchorMax;
        public readonly Vector2 AnchorMin;
        public readonly Vector2 OffsetMax;
        public readonly Vector2 OffsetMin;

        /// <summary>
        /// Arguments take each max before its min.
        /// </summary>
        public RectTransformAnchorPreset(Vector2 anchorMax, Vector2 anchorMin,
            Vector2 offsetMax, Vector2 offsetMin)
        {
            this.AnchorMax = anchorMax;
            this.AnchorMin = anchorMin;
            this.OffsetMax = offsetMax;
            this.OffsetMin = offsetMin;
        }

        public static RectTransformAnchorPreset FullStretch()
        {
            return new RectTransformAnchorPreset(Vector2.one, Vector2.zero, Vector2.zero, Vector2.zero);
        }
    }

}
