/*
 * Tree root that holds the current node, advances or cancels, and raises events when a choice is
 * entered or a selection is sent.
 */
using System;

namespace solnerex.core.match.selection
{
	public interface ISelectionRoot : ISelectionNode
	{
		ISelectionNode Current { get; }
		void Advance();
        void Cancel();

        event Action<ISelectionNode> OnChoiceEntered;
        event Action OnSelectionSent;
	}
}
