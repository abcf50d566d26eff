/*
 * Holds a tooltip string as versioned data and marks the component dirty on every set, even when
 * the value is unchanged.
 */
using solnerex.core.data.composition;

namespace cardinal.src.campaign2.data
{
	public class ActRewardTooltipData : VersionedDataComponent
	{
		private string tooltipText;

		public string TooltipText
		{
			get { return tooltipText; }
			set
			{
				tooltipText = value;
				markDirty();
			}
		}
	}
}
