namespace cardinal.src.ui {
	using solnerex.core;
	using solnerex.core.switchboard;
	using solnerex.core.ui.ugui.tooltips;

	using UnityEngine;

	/// <summary><para>Clears the tooltip if the bulwark is open, otherwise sets the tooltip.</para></summary>
	public class CardinalBulwarkedTooltipControl
		: CardinalBulwarkedGameObjectControl
	{
		/// <summary>The message set to the attached tooltip</summary>
		[SerializeField]
		private string tooltipValue;

		/// <summary>
		/// Switches the tooltip instead of the GameObject. The text shows when the switch is closed
		/// after inversion, and is empty when it is open.
		/// </summary>
		protected override void UpdateState() {
			bool isOpen;
			if (invertAction) {
				var tmp = bulwark.GetStatus(this.bulwarkingOptionsMap[type]);
				isOpen = !tmp.Open;
			} else
				isOpen = bulwark.GetStatus(this.bulwarkingOptionsMap[type]).Open;
			
			// Assumes the target carries a StringTooltipSource.
			this.target.GetComponent<StringTooltipSource>().TooltipString = (!isOpen)?tooltipValue:string.Empty;
		}
	}

}
