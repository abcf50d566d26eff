using solnerex.core.ui.prompt.prompts;

namespace solnerex.core.ui.prompt.prompters
{
	public interface IModalPrompter
	{
		bool IsPrompting { get; }

		IPrompt CurrentPrompt { get; }
	}

	/// <summary>
	/// Contravariant in TPrompt, so a prompter for a base prompt type also serves derived prompts.
	/// </summary>
	public interface IModalPrompter<in TPrompt> : IModalPrompter
		where TPrompt : IPrompt
	{
		/// <summary>
		/// Prompts the user for input of type TPrompt. Locks-out UI in any other scope.
		/// </summary>
		/// <param name="prompt">Prompt to show to the user.</param>
		/// <returns>IEnumerator yielding null as long as the prompt is unresolved.</returns>
		System.Collections.IEnumerator Prompt(TPrompt prompt);
	}

	/// <summary>
	/// HandlesScope decides which prompter takes a scope. Scopes must be IComparable.
	/// </summary>
	public interface IScopedModalPrompter<TScopes> : IModalPrompter
		where TScopes : System.IComparable
	{
		/// <summary>
		/// Checks whether this prompter can prompt the specified scope.
		/// </summary>
		/// <param name="scope">The scope to check.</param>
		/// <returns>True if this prompter can prompt the specified scope.</returns>
		bool HandlesScope(TScopes scope);
	}
}
