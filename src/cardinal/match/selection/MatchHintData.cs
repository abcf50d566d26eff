using solnerex.core.match;
using solnerex.core.match.selection.messages;

namespace cardinal.match.selection {
    /// <summary>
    /// What a hint indicator shows: the hint, its strength, the entity it marks, and whether
    /// that entity was newly selected when the indicator was made.
    /// </summary>
    public class MatchHintData {
        public readonly bool IsSelected;
        public MatchHint HintType;
        public TargetStrength HintStrength;
        public EntityComponent Entity;

        public MatchHintData(bool isSelected) {
            IsSelected = isSelected;
        }
    }
}
