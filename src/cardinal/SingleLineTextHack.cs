/*
 * Redraws a single-line InputField on every value change by switching it briefly to multi-line
 * mode, marking its text component dirty and switching it back. The listener is added in Awake and
 * removed in OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;

namespace cardinal
{
    [RequireComponent(typeof(InputField))]
    public class SingleLineTextHack : MonoBehaviour
    {
        private InputField inputField;

        private void Awake()
        {
            inputField = GetComponent<InputField>();
            inputField.onValueChanged.AddListener(UpdateHack);
        }

        private void OnDestroy()
        {
            if (inputField != null)
            {
                inputField.onValueChanged.RemoveListener(UpdateHack);
            }
        }

        private void UpdateHack(string text)
        {
            inputField.lineType = InputField.LineType.MultiLineNewline;
            inputField.textComponent.SetAllDirty();
            inputField.lineType = InputField.LineType.SingleLine;
        }
    }
}
