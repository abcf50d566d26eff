/*
 * Dialog lifecycle states, from CLOSED at zero through Opening, Open and Closing.
 */
namespace cardinal.src.dialogs {
    public enum DialogState {
        CLOSED,
        Opening,
        Open,
        Closing
    }
}
