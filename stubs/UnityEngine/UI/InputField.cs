// Stand-in for the game engine's UI InputField: an editable string. Setting the text passes each
// character through onValidateInput and calls the onValueChanged listeners; ending the edit calls
// the onEndEdit listeners. No keyboard typing reaches it here.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Filters, validates and limits the text assigned to text and reports changes; focus comes
    /// only from calls and events.
    /// </summary>
    public class InputField : Selectable, ISubmitHandler
    {
        public enum LineType
        {
            SingleLine = 0,
            MultiLineSubmit = 1,
            MultiLineNewline = 2
        }

        public delegate char OnValidateInput(string text, int charIndex, char addedChar);

        public class OnChangeEvent : UnityEvent<string> { }

        public class SubmitEvent : UnityEvent<string> { }

        public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();

        public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();

        public OnValidateInput onValidateInput { get; set; }

        public Text textComponent { get; set; }

        public LineType lineType { get; set; }

        public int characterLimit { get; set; }

        public bool readOnly { get; set; }

        public bool isFocused { get; private set; }

        public bool wasCanceled { get; private set; }

        private string value = "";

        public string text
        {
            get { return value; }
            set
            {
                string newText = (value ?? "").Replace("\0", "");
                if (lineType == LineType.SingleLine)
                    newText = newText.Replace("\n", "").Replace("\t", "");
                if (onValidateInput != null)
                {
                    string validated = "";
                    foreach (char c in newText)
                    {
                        char accepted = onValidateInput(validated, validated.Length, c);
                        if (accepted != 0)
                            validated += accepted;
                    }
                    newText = validated;
                }
                if (characterLimit > 0 && newText.Length > characterLimit)
                    newText = newText.Substring(0, characterLimit);
                if (newText == this.value)
                    return;
                this.value = newText;
                if (textComponent != null)
                    textComponent.text = newText;
                onValueChanged.Invoke(newText);
            }
        }

        /// <summary>
        /// Focus starts at once here, whereas Unity waits for its next update and needs a text
        /// component with a font.
        /// </summary>
        public void ActivateInputField()
        {
            if (!IsActive() || !IsInteractable())
                return;
            isFocused = true;
            wasCanceled = false;
        }

        public void DeactivateInputField()
        {
            if (!isFocused)
                return;
            isFocused = false;
            onEndEdit.Invoke(value);
        }

        public override void OnSelect(BaseEventData eventData)
        {
            base.OnSelect(eventData);
            ActivateInputField();
        }

        public override void OnDeselect(BaseEventData eventData)
        {
            DeactivateInputField();
            base.OnDeselect(eventData);
        }

        /// <summary>
        /// Unity's submit only activates an unfocused field and never ends the edit.
        /// </summary>
        public virtual void OnSubmit(BaseEventData eventData)
        {
            if (!isFocused)
                ActivateInputField();
            else
                DeactivateInputField();
        }
    }
}
