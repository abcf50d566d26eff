/*
 * Decides which tooltip source is actually shown, given one or more press processors and a show
 * delay. It recomputes only when the sum of the processors' Version values changes, and the first
 * processor in array order with a current tooltip wins. That tooltip becomes ActiveTooltip once
 * its processor's TooltipAge reaches the touch or cursor delay; a TooltipDelayOverride on the
 * source's GameObject can replace that delay. Version, from the VersionedModel base, is bumped
 * when ActiveTooltip changes or when the tracked source's own Version moves.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

using UnityEngine;

namespace solnerex.core.ui.ugui.tooltips
{
    public class TooltipActivator : VersionedModel
    {
        public float CursorDelay
        {
            get;
            set;
        }

        public float TouchDelay
        {
            get;
            set;
        }

        private readonly ReadOnlyCollection<ITooltipPressProcessor> processors;

        private TooltipDelayOverride delayOverride;

        private ITooltipSource activeTooltip;

        private ulong cached;
        private ulong cachedTooltipVersion;
        private ITooltipSource cachedTooltip;

        public TooltipActivator(float cursorDelay, float touchDelay, params ITooltipPressProcessor[] processors)
        {
            List<ITooltipPressProcessor> list = new List<ITooltipPressProcessor>(processors);

            this.processors = list.AsReadOnly();

            this.CursorDelay = cursorDelay;
            this.TouchDelay = touchDelay;
        }

        public ITooltipSource ActiveTooltip
        {
            get
            {
                updateTooltip();
                return activeTooltip;
            }
        }

        private void updateTooltip()
        {
            // Only whether the sum changed matters; ulong addition wraps without error in the
            // default unchecked context.
            ulong sum = 0;
            for( int i = processors.Count - 1; i >= 0; i-- )
            {
                sum += processors[i].Version;
            }

            if( cached != sum )
            {
                cached = sum;

                ITooltipSource desiredTooltip = null;

                ITooltipPressProcessor correctProcessor = null;
                for( int i = 0; i < processors.Count; i++ )
                {
                    ITooltipPressProcessor tpp = processors[i];

                    if( tpp.CurrentTooltip != null && tpp.CurrentTooltip.gameObject != null )
                    {
                        correctProcessor = tpp;
                        desiredTooltip = tpp.CurrentTooltip;
                        break;
                    }
                }

                // Nothing happens while the shown tooltip is still the desired one.
                if( activeTooltip != desiredTooltip )
                {
                    // The override and version lookups run once per new desired source, not on
                    // every recomputation while its delay elapses.
                    if( cachedTooltip != desiredTooltip )
                    {
                        cachedTooltip = desiredTooltip;

                        if( desiredTooltip == null )
                        {
                            cachedTooltipVersion = 0;
                            delayOverride = null;
                        }
                        else
                        {
                            cachedTooltipVersion = desiredTooltip.Version;
                            delayOverride = desiredTooltip.gameObject.GetComponent<TooltipDelayOverride>();
                        }
                    }

                    ITooltipSource finalTooltip = null;
                    // This is reached only with a non-null desiredTooltip, so correctProcessor is
                    // set. When a different tooltip is already shown, finalTooltip stays null, so
                    // switching sources first hides the old one and the new one must wait out its
                    // own delay.
                    if( activeTooltip == null )
                    {
                        float requiredDelay;
                        if( correctProcessor.TooltipIsTouch )
                        {
                            // A negative override delay, such as the default -1, falls back to the
                            // activator's own delay.
                            if( delayOverride != null && delayOverride.TouchDelay >= 0 )
                            {
                                requiredDelay = delayOverride.TouchDelay;
                            }
                            else
                            {
                                requiredDelay = TouchDelay;
                            }
                        }
                        else
                        {
                            if( delayOverride != null && delayOverride.CursorDelay >= 0 )
                            {
                                requiredDelay = delayOverride.CursorDelay;
                            }
                            else
                            {
                                requiredDelay = CursorDelay;
                            }
                        }

                        // For example, with a 0.5 s delay, age 0.3 leaves the tooltip hidden, and
                        // a later recomputation at age 0.6 shows it.
                        if( requiredDelay <= correctProcessor.TooltipAge )
                        {
                            finalTooltip = correctProcessor.CurrentTooltip;
                        }
                    }

                    if( activeTooltip != finalTooltip )
                    {
                        activeTooltip = finalTooltip;
                        markDirty();
                    }
                }
            }
        }

        public override ulong Version
        {
            get
            {
                updateTooltip();

                // Catches data changes on the tracked source, such as edited text, even when no
                // processor version moved.
                if( cachedTooltip != null && cachedTooltipVersion != cachedTooltip.Version )
                {
                    cachedTooltipVersion = cachedTooltip.Version;
                    markDirty();
                }

                return base.Version;
            }
        }
    }
}
