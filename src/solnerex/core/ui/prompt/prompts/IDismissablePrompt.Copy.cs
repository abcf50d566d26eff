namespace solnerex.core.ui.prompt.prompts
{
	/// <summary>
	/// Dismissal closes without resolving, so no result follows it.
	/// </summary>
	public interface IDismissablePrompt : IPrompt
	{
		/// <summary>
		/// Close this prompt without resolving it.
		/// </summary>
		void Dismiss();
	}
}
