/*
 * Applies the inherited feature-switch check to an input field instead of a target object. The
 * status is inverted when invertAction is set.
 */
namespace cardinal.src.ui {
	using solnerex.core;
	using solnerex.core.switchboard;
	using solnerex.core.ui.ugui.tooltips;

	using UnityEngine;

	/// <summary><para>Enables the input field if the bulwark is open, otherwise disables it.</para></summary>
	public class CardinalBulwarkedInputFieldControl
		: CardinalBulwarkedGameObjectControl
	{
		[SerializeField]
		private UnityEngine.UI.InputField chatField;

		protected override void UpdateState() {
			bool isOpen;
			if (invertAction) {
				var tmp = bulwark.GetStatus(this.bulwarkingOptionsMap[type]);
				isOpen = !tmp.Open;
			} else
				isOpen = bulwark.GetStatus(this.bulwarkingOptionsMap[type]).Open;
			
			// Only the InputField component is toggled, and its GameObject stays active.
			this.chatField.enabled = isOpen;
		}
	}

}
