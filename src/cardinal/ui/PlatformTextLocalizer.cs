/*
 * Localizes a Text with a key built by inserting the running platform's name into localeKeyFormat.
 * Awake blanks the text and, if no LocalizationProvider is found, either hides the field or logs a
 * warning. Start resolves the platform name and then calls localize.
 */
using UnityEngine;
using UnityEngine.UI;
using solnerex.core;
using solnerex.core.localization;
using solnerex.core.localization.service;

namespace cardinal.ui {
	[RequireComponent(typeof(Text))]
	public class PlatformTextLocalizer : Localizer {

		public bool hideWithoutLocalization = false;

		[SerializeField] protected string localeKeyFormat = "{0}";

		protected Text textField;
		private string platformName;

		protected virtual void Awake() {
			this.textField = this.GetComponent<Text>();
			this.textField.text = null;
			if(Finder.TryFind<LocalizationProvider>() == null) {
				if (this.hideWithoutLocalization) {
					this.textField.enabled = false;
				} else {
					Debug.LogWarningFormat("{0} attempting to localize text, but LocalizationProvier could not be found.", this.gameObject.name);
				}
			}			
		}

		protected virtual void Start() {
			switch (Application.platform) {
			// Editor platforms map to their player counterparts, so running in the Windows editor
			// uses the WindowsPlayer key.
			case RuntimePlatform.WindowsEditor:
				platformName = EnumUtil.GetName (RuntimePlatform.WindowsPlayer);
				break;
			case RuntimePlatform.OSXEditor:
				platformName = EnumUtil.GetName (RuntimePlatform.OSXPlayer);
				break;
			default:
				platformName = EnumUtil.GetName (Application.platform);
				break;
			}

			this.localize ();
		}
		
		public override void localize() {
			// With the default format "{0}", the key is just the platform name.
			this.textField.text = L.LT(string.Format(this.localeKeyFormat, this.platformName));
		}
	}
}
