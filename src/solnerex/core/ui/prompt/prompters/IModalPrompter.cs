using System.Collections;
using solnerex.core.ui.prompt.prompts;

namespace solnerex.core.ui.prompt.prompters {

	/// <summary>
	/// Modal Prompter is one in which the system does not present more than one prompt at a time. 
	/// 
	/// In the case of Two prompts are shown at the same time the behavior is as follows
	/// A Modal Prompter will prompt the second one that wants to prompt, the first will finish before the second prompt is shown. 
	/// That means that if the appropriate conditions are met then a user is prompted for an invitation, then maintenance, then ToS, then reservation, etc
	/// 
	/// Provides access to the current prompt.
	/// </summary>
	public interface IModalPrompter {
		bool IsPrompting { get; }
		IPrompt CurrentPrompt { get; }
	}

	/// <summary>
	/// Prompter executed when TPrompt type prompt is queued.
	/// </summary>
	public interface IModalPrompter<in TPrompt> : IModalPrompter where TPrompt : IPrompt {
		/// <summary>
		/// Contravariant in TPrompt, so a prompter for a base prompt type handles derived ones.
		/// Returns an IEnumerator to run as a Unity coroutine.
		/// </summary>
		IEnumerator Prompt(TPrompt prompt);
	}
}
