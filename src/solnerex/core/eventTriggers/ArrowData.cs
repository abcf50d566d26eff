/*
 * Immutable arrow description: ID, highlight string, localized label and a delay that is converted
 * from milliseconds to seconds.
 */
using solnerex.core.localization;
using System;

namespace solnerex.core.eventTriggers
{
    public class ArrowData
    {
        public readonly ArrowID ArrowID;
        public readonly string Highlight;
        public readonly LocalizedString Label;
        public readonly float Delay;

        public ArrowData(ArrowID arrowID,
                         string highlight,
                         LocalizedString label,
                         long milliseconds)
        {
            ArrowID = arrowID;
            Highlight = highlight;
            Label = label;
            // For example, 1500 milliseconds becomes a Delay of 1.5 seconds.
            Delay = (float)TimeSpan.FromMilliseconds(milliseconds).TotalSeconds;
        }
    }
}
