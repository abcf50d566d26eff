/*
 * Prompt that can generate a DataComposition of its data.
 */
using solnerex.core.data.composition;

namespace solnerex.core.ui.prompt.prompts
{
    public interface IPromptWithData : IPrompt
    {
        DataComposition GeneratePromptData();
    }
}
