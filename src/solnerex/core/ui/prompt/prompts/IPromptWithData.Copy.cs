/*
 * A prompt that also exposes an attached DataComposition as its prompt data.
 */
using solnerex.core.data.composition;

namespace solnerex.core.ui.prompt.prompts
{
	public interface IPromptWithData : IPrompt
	{
		DataComposition PromptData { get; }
	}
}
