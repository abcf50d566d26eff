/*
 * Tracks which tooltip source a pointer last entered and how long that source has been shown.
 * SignalEnter and SignalExit record or clear the pointer/source pair, and every public read calls
 * updateTooltip. updateTooltip recomputes at most once per frame unless the pair changed, drops a
 * destroyed or inactive source, and restarts the realtime clock when the source changes. Version
 * grows whenever a recomputation saw a change or a running clock.
 */
using solnerex.core.ui.ugui;

using UnityEngine;

namespace solnerex.core.ui.ugui.tooltips
{
    public class EventSystemTooltipProcessor : MonoBehaviour, ITooltipPressProcessor, IVersionedModel
    {
        private struct PointerInfo
        {
            public int PointerID;
            public ITooltipSource Tooltip;
        }

        private bool tooltipsAllowed = true;

        private PointerInfo? lastActive;
        /// <summary>
        /// NaN means no clock is running, which makes tooltipAge read as 0.
        /// </summary>
        private float tooltipStartRealtime = float.NaN, tooltipAge;
        private ITooltipSource currentTooltip;

        private PointerInfo? cachedActive;
        /// <summary>
        /// Frame of the last recomputation; -1 forces one on the first read.
        /// </summary>
        private int lastUpdated = -1;

        private bool dirty = false;
        private ulong version = 1;

        public bool TooltipsAllowed
        {
            get
            {
                return tooltipsAllowed;
            }
            set
            {
                tooltipsAllowed = value;
                if( !tooltipsAllowed )
                {
                    HideTooltip();
                }
            }
        }

        public float TooltipAge
        {
            get
            {
                updateTooltip();
                return tooltipAge;
            }
        }

        public bool TooltipIsTouch
        {
            get
            {
                updateTooltip();
                // Unity mouse pointers have negative ids and touches use finger ids from 0, so a
                // non-negative id means touch. After updateTooltip, a current tooltip implies
                // lastActive has a value.
                return currentTooltip != null && lastActive.Value.PointerID >= 0;
            }
        }

        public void HideTooltip()
        {
            lastActive = null;
            tooltipStartRealtime = float.NaN;

            updateTooltip();
        }

        public ITooltipSource CurrentTooltip
        {
            get
            {
                updateTooltip();
                return currentTooltip;
            }
        }

        private void updateTooltip()
        {
            // The cachedActive check lets an enter, exit or hide take effect within the same frame
            // instead of waiting for the next one.
            if( lastUpdated != Time.frameCount || activeChanged(cachedActive, lastActive) )
            {
                lastUpdated = Time.frameCount;
                cachedActive = lastActive;

                if( lastActive != null && ( !lastActive.Value.Tooltip.Exists() ||
                    lastActive.Value.Tooltip.isActiveAndEnabled == false ) )
                {
                    lastActive = null;
                }

                ITooltipSource newTooltip = lastActive != null ? lastActive.Value.Tooltip : null;

                if( currentTooltip != newTooltip )
                {
                    markDirty();
                    currentTooltip = newTooltip;

                    // Realtime is used, so the age keeps counting even when Time.timeScale is 0.
                    tooltipStartRealtime = currentTooltip == null ? float.NaN : Time.realtimeSinceStartup;
                }

                if( float.IsNaN(tooltipStartRealtime) )
                {
                    tooltipAge = 0;
                }
                else
                {
                    // Marking dirty on every timed recomputation makes Version change each frame
                    // it is read while a tooltip is shown, which lets TooltipActivator re-check
                    // its delay.
                    markDirty();
                    tooltipAge = Time.realtimeSinceStartup - tooltipStartRealtime;
                }
            }
        }

        private bool activeChanged(PointerInfo? a, PointerInfo? b)
        {
            bool changed = false;

            if( a.HasValue != b.HasValue )
            {
                changed = true;
            }
            else if( a.HasValue )
            {
                // Compares both pointer id and source, so the same source entered by another
                // pointer counts as a change.
                changed = !a.Value.Equals(b.Value);
            }

            return changed;
        }

        public void SignalEnter(int pointerID, ITooltipSource tooltip)
        {
            if( tooltip != null && tooltipsAllowed )
            {
                PointerInfo pi = new PointerInfo
                {
                    PointerID = pointerID,
                    Tooltip = tooltip
                };

                lastActive = pi;
            }
        }

        public void SignalExit(int pointerID, ITooltipSource tooltip)
        {
            if( lastActive != null )
            {
                PointerInfo pi = lastActive.Value;

                // Clears only when both pointer and source match the recorded pair, so an exit
                // from an earlier source is ignored.
                if( pi.PointerID == pointerID && object.ReferenceEquals(lastActive.Value.Tooltip, tooltip) )
                {
                    // Disable tooltip
                    lastActive = null;
                    tooltipStartRealtime = float.NaN;
                }
            }
        }

        private void markDirty()
        {
            dirty = true;
        }

        public ulong Version
        {
            get
            {
                updateTooltip();
                if( dirty )
                {
                    dirty = false;
                    version++;
                }

                return version;
            }
        }
    }
}
