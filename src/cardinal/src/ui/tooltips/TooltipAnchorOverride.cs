/*
 * Lets a source object fix its tooltip anchor, bypassing the fallback.
 */
using UnityEngine;

using solnerex.core.layout.screen;


namespace cardinal.src.ui.tooltips
{
    public class TooltipAnchorOverride : MonoBehaviour
    {
        public RectAlignmentAnchor.Anchor Anchor;
    }
}
