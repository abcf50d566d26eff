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
    public const string OVERFLOW_SACRIFICE = "com.sylevia.hydra.rules.states.PlayCardPhaseState.Prompt1";
    public const string MOMENT_OF_CLARITY = "com.sylevia.hydra.selection.prompts.selectToKeep";
}
