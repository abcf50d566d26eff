/*
 * Minimal prompt contract: every prompt exposes whether it has been resolved.
 */
namespace solnerex.core.ui.prompt.prompts
{
	public interface IPrompt
	{
		bool Resolved { get; }
	}
}
