/*
 * Sets a TextMesh to the localized string for localeKey: Awake blanks it and Start fills it, and
 * each first calls an overridable lowercase hook for subclasses.
 */
using UnityEngine;
using solnerex.core.localization;

namespace cardinal.ui {
	[RequireComponent(typeof(TextMesh))]
	public class TextMeshLocalizer : MonoBehaviour {
		[SerializeField] protected string localeKey;
		
		private TextMesh textField;

		protected virtual void awake() { }
		protected virtual void start() { }

		virtual protected void Awake() {
			this.awake();

			this.textField = this.GetComponent<TextMesh>();
			this.textField.text = null;
		}

		virtual protected void Start() {
			this.start();

			this.textField.text = L.LT(this.localeKey);
		}
	}
}
