using hydra.attributes;
using hydra.enums;
using solnerex.core.attributes;
using solnerex.core.data.composition;
using solnerex.core.match;

namespace cardinal.src.match.selection
{
	/// <summary>
	/// A lane pile's side of the playmat, where prompts about the pile hang: the left lane's on
	/// the left, the right lane's on the right, any other pile's in the center.
	/// </summary>
	public class LaneData : DataComponent
	{
		public enum HangPositions
		{
			Left,
			Right,
			Center
		}

		private ReadOnlyAttribute<Areas?> laneAttribute;

		protected override void attaching(DataComposition composition)
		{
			base.attaching(composition);
			laneAttribute = ((ReadOnlyAttributes)composition.GetOne<EntityComponent>()).GetAttribute<Areas?>(HydraAttributes.HydraArea);
		}

		public HangPositions HangPosition
		{
			get
			{
				switch (laneAttribute.Value)
				{
					case Areas.Left:
						return HangPositions.Left;
					case Areas.Right:
						return HangPositions.Right;
					default:
						return HangPositions.Center;
				}
			}
		}
	}
}
