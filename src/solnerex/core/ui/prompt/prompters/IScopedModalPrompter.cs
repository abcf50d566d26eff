/*
 * Modal prompter that reports whether it handles a given comparable scope value.
 */
using System;
using solnerex.core.ui.prompt.prompts;

namespace solnerex.core.ui.prompt.prompters {
	public interface IScopedModalPrompter<TScopes> : IModalPrompter where TScopes : IComparable {
		bool HandlesScope(TScopes scope);
	}
}
