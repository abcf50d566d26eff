/*
 * Fills the sibling Text with the localized string for a serialized key: Awake caches and blanks
 * the field, Start looks the key up through L.LT, and localize can be called again to refresh it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.ui
{
    [RequireComponent (typeof (Text))]
	public class TextLocalizer : MonoBehaviour
	{
		[SerializeField]
		protected string localeKey = null;

        protected Text textField;

        protected virtual void Awake()
        {
            textField = GetComponent<Text>();
            //initially null to prevent a flicker in editor
            textField.text = null;
        }

		protected virtual void Start ()
		{
			localize();
		}

		public virtual void localize()
		{
			textField.text = L.LT(localeKey);
		}
	}
}
