/*
 * Prompt whose valid choices share the type of its result.
 */
using System.Collections.Generic;

namespace solnerex.core.ui.prompt.prompts
{
    public interface IChoicePrompt<TChoice> : IPrompt<TChoice>
    {
        IEnumerable<TChoice> ValidChoices { get; }
    }

}
