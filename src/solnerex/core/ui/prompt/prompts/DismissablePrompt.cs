using solnerex.core.ui.prompt.prompts;

namespace solnerex.core.ui.prompt.prompts
{
    /// <summary>
    /// A prompt which can be dismissed by the user, but is not resolvable.
    /// Useful for informative prompts which do not need data returned.
    /// </summary>
    public class DismissablePrompt : IDismissablePrompt
    {
        public DismissablePrompt()
        {
        }

        public bool Resolved
        {
            get;

            private set;
        }

        /// <summary>
        /// Once dismissed the prompt stays resolved; nothing in this class sets Resolved back to
        /// false.
        /// </summary>
        public void Dismiss()
        {
            Resolved = true;
        }
    }

}
