/*
 * Extension methods that copy a RectTransformAnchorPreset's anchors and offsets onto a
 * RectTransform, with overloads for Transform, GameObject and Component that all lead to the
 * RectTransform version.
 */
using UnityEngine;
using solnerex.core.util;


namespace solnerex.core.ui.ugui
{
    public static class RectTransformUtil
    {
        public static void ConfigureAnchor(this RectTransform rect, RectTransformAnchorPreset anchorPreset)
        {
            // Offsets are written after the anchors because setting an anchor recomputes the
            // offsets from the current anchoredPosition and sizeDelta.
            rect.anchorMax = anchorPreset.AnchorMax;
            rect.anchorMin = anchorPreset.AnchorMin;
            rect.offsetMax = anchorPreset.OffsetMax;
            rect.offsetMin = anchorPreset.OffsetMin;
        }

        /// <summary>
        /// The cast throws InvalidCastException when the transform is not a RectTransform.
        /// </summary>
        public static void ConfigureAnchor(this Transform rect, RectTransformAnchorPreset anchorPreset)
        {
            ((RectTransform)rect).ConfigureAnchor(anchorPreset);
        }
		
        public static void ConfigureAnchor(this GameObject rect, RectTransformAnchorPreset anchorPreset)
        {
            rect.transform.ConfigureAnchor(anchorPreset);
        }
		        public static void ConfigureAnchor(this Component rect, RectTransformAnchorPreset anchorPreset)
        {
            rect.transform.ConfigureAnchor(anchorPreset);
        }
    }
}
