using System.Collections.Generic;

namespace solnerex.core.ui.prompt.prompts
{
    /// <summary>
    /// A Prompt whose resolution is the result of some choice.
    /// </summary>
    public class ChoicePrompt<TChoice> : ResolvablePrompt<TChoice>, IChoicePrompt<TChoice>
    {
        public ChoicePrompt(IEnumerable<TChoice> validChoices)
        {
            // The sequence is kept as given, so a lazily evaluated enumerable is evaluated again
            // on each enumeration.
            ValidChoices = validChoices;
        }

        public IEnumerable<TChoice> ValidChoices {
            get;
            private set;
        }

        /// <summary>
        /// The chosen value is passed through without any check that it appears in ValidChoices.
        /// </summary>
        protected override void resolve(TChoice result)
        {
            base.resolve(result);
        }
    }

}
