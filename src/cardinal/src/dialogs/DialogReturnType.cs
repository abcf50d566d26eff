namespace cardinal.src.dialogs {
    /// <summary>
    /// Button indices a dialog closes with; POSITIVE (agree, OK) is the first button.
    /// </summary>
    public enum DialogReturnType {
        POSITIVE
    }
}
