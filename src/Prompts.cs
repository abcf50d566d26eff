using solnerex.core.localization;

public static class Prompts {
    /// <summary>
    /// Compares the prompt's key exactly against each candidate. A null or empty prompt never
    /// matches.
    /// </summary>
    private static bool isPrompt(LocalizedString prompt, params string[] matches) {
        bool retval = false;
        if(!LocalizedString.IsNullOrEmpty(prompt)) {
            foreach(string match in matches) {
                if(prompt.Key == match) {
                    retval = true;
                    break;
                }
            }
        }
        return retval;
    }
    public static bool IsCardSelectDialog(LocalizedString prompt) { return isPrompt(prompt, MOMENT_OF_CLARITY); }
    public static bool IsOverflowSacrifice(LocalizedString prompt) { return isPrompt(prompt, OVERFLOW_SACRIFICE); }
    /// <summary>
    /// A prompt is cancellable only if its key is one of these two. Add a key here to make another
    /// prompt cancellable.
    /// </summary>
    public static bool IsCancellable(LocalizedString prompt) { return isPrompt(prompt, OVERFLOW_SACRIFICE, MOMENT_OF_CLARITY); }
    /// <summary>
    /// A full selection under these prompts waits for the confirm button instead of being sent
    /// at once: they are the ones whose dialogs carry an OK button.
    /// </summary>
    public static bool RequiresConfirmation(LocalizedString prompt) { return isPrompt(prompt, OVERFLOW_SACRIFICE, MOMENT_OF_CLARITY); }
    /// <summary>
    /// Under this prompt a click on another card replaces a full selection, so the card to
    /// sacrifice can be changed before confirming.
    /// </summary>
    public static bool AllowReselect(LocalizedString prompt) { return isPrompt(prompt, OVERFLOW_SACRIFICE); }
    public const string OVERFLOW_SACRIFICE = "com.sylevia.hydra.rules.states.PlayCardPhaseState.Prompt1";
    public const string MOMENT_OF_CLARITY = "com.sylevia.hydra.selection.prompts.selectToKeep";
}
