namespace solnerex.core.localization
{
    /// <summary>
    /// What a selection prompt shows: its text with the variables filled into it, and the labels
    /// of its continue and cancel buttons.
    /// </summary>
    public class SelectionPromptModel
    {
        public virtual string Text { get; set; }

        public virtual ReadOnlyDictionary<string, object> PromptVars { get; set; }

        public virtual string ContinueLabel { get; set; }

        public virtual string CancelLabel { get; set; }

        /// <summary>
        /// While set, the prompt is being promoted and its text is not shown.
        /// </summary>
        public bool IsPromoting { get; set; }
    }
}
