/*
 * Obsolete empty subclass that behaves exactly like TooltipDelayOverride.
 */
using System;
using UnityEngine;

namespace solnerex.core.ui.ugui.tooltips
{
    [Obsolete("This monobehaviour is obsolete. Use TooltipDelayOverride instead.")]
    public class StringTooltipDelayOverride : TooltipDelayOverride
    {
    }
}
