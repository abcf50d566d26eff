using System.Linq;
using solnerex.core.match.selection;
using solnerex.core.match.selection.messages;

namespace zen
{
	public class TileRotationNode : SelectionWithTargetsNode
	{
		private readonly SelectionWithTargetsRequired message;
		private TileRotationRequired tileRotationRequired;

		public TileRotationNode(SelectionWithTargetsRequired message, ISelectionNodeFactory factory, TileRotationRequired tRRequired)
			: base(message, factory)
		{
			this.message = message;
			tileRotationRequired = tRRequired;
		}

		/// <summary>
		/// A cancelled rotation sends no tile; otherwise the tile is the first selection and the
		/// orientation its choice.
		/// </summary>
		protected override object getResponseMessage(bool cancelled)
		{
			if (cancelled)
			{
				return new TileRotation(message, null, null);
			}

			return new TileRotation(message, PreviousSelections.First(), getResponses().OfType<IntTargetResponse>().FirstOrDefault());
		}

		protected override string GetKind()
		{
			return "TileRotation";
		}
	}
}
