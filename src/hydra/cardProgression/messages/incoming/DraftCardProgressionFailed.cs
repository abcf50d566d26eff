/*
 * Draft-mode failure message that reuses every field of CardProgressionFailed.
 */
using core.data.JSON;

namespace hydra.cardProgression.messages.incoming {
    [SolnerexJsonMessage]
    public class DraftCardProgressionFailed : CardProgressionFailed { }
}
