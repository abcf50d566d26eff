/*
 * Turns a dedication choice, which the factory reshapes into a generic targets selection, into a
 * DedicationTargets reply. Cancelling yields a reply with no choices and sets WasCancelled for
 * outside code to read.
 */
using System.Linq;
using solnerex.core.commands;
using solnerex.core.ids;
using solnerex.core.match;
using solnerex.core.match.selection;
using solnerex.core.match.selection.messages;

namespace zen
{
	public class DedicationTargetsNode : SelectionWithTargetsNode
	{
		private readonly SelectionWithTargetsRequired message;
		public bool WasCancelled = false;

		public DedicationTargetsNode(SelectionWithTargetsRequired message, ISelectionNodeFactory factory)
			: base(message, factory)
		{
			this.message = message;
		}

		protected override object getResponseMessage(bool cancelled)
		{
			if (cancelled)
			{
				WasCancelled = true;
				return new DedicationTargets(message);
			}

			// First() throws if PreviousSelections is empty, so this path needs at least one
			// selected entity.
			return new DedicationTargets(message, PreviousSelections.First(), getResponses());

		}

		protected override string GetKind()
		{
			return "DedicationTypeChoice"; 
		}
	}
}
