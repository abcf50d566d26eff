/*
 * Prompt that can be dismissed through a Dismiss call.
 */
namespace solnerex.core.ui.prompt.prompts
{
    public interface IDismissablePrompt : IPrompt
    {
        void Dismiss();
    }
}
