using cardinal.src.campaign2.data;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.campaign2.ui
{
	/// <summary>
	/// This class takes an ActRewardTooltipData and renders its data within an UnityEngine.UI.Text element
	/// </summary>
	[RequireComponent(typeof(Text))]
	public class SetActRewardTooltipText : VersionedSubscriber<ActRewardTooltipData>
	{
		[SerializeField] private Text label;

		protected override void dirtyUpdate()
		{
			// Runs on every dirty update, so the label follows later changes to the tooltip data.
			label.text = model.TooltipText;
		}
	}
}
