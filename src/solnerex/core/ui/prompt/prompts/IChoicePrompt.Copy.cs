using System.Collections.Generic;

namespace solnerex.core.ui.prompt.prompts
{
	/// <summary>
	/// Results should come from ValidChoices, which mirrors the choices shown.
	/// </summary>
	public interface IChoicePrompt<TChoice> : IResolvablePrompt<TChoice>
	{
		/// <summary>
		/// List of allowed choices corresponding to what will be shown in the UI.
		/// </summary>
		IEnumerable<TChoice> ValidChoices { get; }
	}
}
