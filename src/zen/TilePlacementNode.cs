/*
 * Builds the reply to a tile placement from a generic targets selection. The reply holds the first
 * selected entity plus the first coordinate response and the first integer response found among
 * the collected responses.
 */
using System.Linq;
using solnerex.core.commands;
using solnerex.core.ids;
using solnerex.core.match;
using solnerex.core.match.selection;
using solnerex.core.match.selection.messages;
using zen.src.match.selection.messages;

namespace zen
{
	public class TilePlacementNode : SelectionWithTargetsNode
	{
		private readonly SelectionWithTargetsRequired message;
		private TilePlacementRequired tilePlacementRequired;

		public TilePlacementNode(SelectionWithTargetsRequired message, ISelectionNodeFactory factory, TilePlacementRequired tPRequired)
			: base(message, factory)
		{
			this.message = message;
			tilePlacementRequired = tPRequired;
		}
		
		protected override object getResponseMessage(bool cancelled)
		{
			var responses = getResponses();

			// OfType filters by runtime type, so the order of the responses does not matter, but
			// each First() throws if no response of that type was collected.
			return new TilePlacement(message, PreviousSelections.First(), responses.OfType<CoordinateTargetResponse>().First(), responses.OfType<IntTargetResponse>().First());
		}
		
		protected override string GetKind()
		{
			return "TilePlacement"; 
		}
	}
}
