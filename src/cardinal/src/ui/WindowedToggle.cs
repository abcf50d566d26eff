/*
 * Keeps a UI Toggle and the Windowed flag of VideoSettingsData in step: model changes set the
 * toggle, and user clicks write the new value back to the model.
 */
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.ui
{
	[RequireComponent(typeof(Toggle))]
	public class WindowedToggle : Subscriber<VideoSettingsData>
	{
		Toggle toggle;
		
		void Awake() {
			GameObjectUtil.GetComponentOrThrow(this, out toggle);
			toggle.onValueChanged.AddListener(valueChanged);
		}
		
		protected override void modelChanged() {
			toggle.isOn = model.Windowed;
		}

		void valueChanged(bool newValue) {
			model.Windowed = newValue;
		}
	}
}
