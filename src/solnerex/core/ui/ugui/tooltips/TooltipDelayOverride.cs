/*
 * Per-source delays in seconds; any negative value, including the default, defers to
 * TooltipActivator's delay.
 */
using UnityEngine;

namespace solnerex.core.ui.ugui.tooltips
{
    public class TooltipDelayOverride : MonoBehaviour
    {
        public float CursorDelay = -1;
        public float TouchDelay = -1;
    }
}
