/*
 * Base node of a selection tree. It links to its root, parent and children, and gates advancing
 * and cancelling. It also names the next node and carries a kind string and a localizable prompt.
 */
using System.Collections.Generic;

namespace solnerex.core.match.selection
{
	public interface ISelectionNode
	{
		ISelectionRoot Root{ get; }
		ISelectionNode Parent{ get; }
		
		IEnumerable<ISelectionNode> Children{ get; }

		bool MayAdvance{ get; }
		void Enter (bool fromCancel);

		bool MayCancel { get; }
		bool Cancelled ();

        ISelectionNode NodeToAdvanceTo();

        string Kind { get; }

        localization.LocalizableText Prompt { get; }
	}
}
