/*
 * Shows the class picker that matches the selected adventure mode. Chaos activates chaosPicker and
 * any other mode activates defaultPicker. Both pickers are hidden in Awake and when no mode is
 * selected. ArenaModeData is a data component that holds one read-only mode.
 */
using UnityEngine;
using solnerex.core;
using cardinal.adventure;
using cardinal.src.adventure;

namespace cardinal.src.adventure.classSelect {


	public class ArenaModeData : solnerex.core.data.composition.DataComponent {
		public readonly AdventureModes Mode;
		public ArenaModeData (AdventureModes mode) {
			Mode = mode;
		}
	}

	public class ArenaClassPickMode : UnityEngine.MonoBehaviour {

		[SerializeField]
		private GameObject defaultPicker;

		[SerializeField]
		private GameObject chaosPicker;

		private void Awake () {
			setPickers(null);
		}

		private void setPickersByMode (AdventureModes? mode) {
			GameObject activePicker;
			if (mode != null) {
				switch(mode.Value) {
				case AdventureModes.Chaos:
					activePicker = chaosPicker;
					break;
				default:
					activePicker = defaultPicker;
					break;
				}
			} else {
				activePicker = null;
			}

			setPickers(activePicker);
		}

		private void setPickers (GameObject activePicker) {
			setPicker(defaultPicker, activePicker);
			setPicker(chaosPicker, activePicker);
		}

		private void setPicker (GameObject picker, GameObject activePicker) {
			if (picker != null) {
				// Each picker is active only if it is the chosen one, so a null choice hides both
				// pickers.
				picker.SetActive(picker == activePicker);
			}
		}
		
		// Use this for initialization
		void Start () {
			// Start runs after Awake, so the pickers stay hidden until the provider's selected
			// mode is read here.
			setPickersByMode(Finder.FindOrThrow<AdventureProvider>().SelectedMode);
		}
	}
}
