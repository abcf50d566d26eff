/*
 * Hint kinds for match input, with NONE as the zero default.
 */
namespace cardinal.match.selection {
    public enum MatchHint {
        NONE,
        Select,
        Unselect,
        Droppable
    }
}
