namespace solnerex.core.ui.prompt.prompts
{
    /// <summary>
    /// A prompt object is passed to prompters. It is modified as it is interacted with until it's resolved.
    /// </summary>
    public interface IPrompt
    {
        /// <summary>
        /// The only member every prompt shares; typed results live in IPrompt&lt;TResult&gt;.
        /// </summary>
        bool Resolved { get; }
    }
}
