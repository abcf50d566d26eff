/*
 * Lets button skin parts share a text value. ButtonSkinText stores a string and raises
 * OnTextChanged on each assignment, and ButtonSkinTextLocalizer clears it in Awake and fills it
 * from localeKey through L.LT in Start. ButtonTextExposer finds the nearest ButtonSkinText on its
 * object or above in Start, copies the current text into a UI Text and follows later changes.
 * SkinnedButtonTextColorer calls Instantiate on its object's ITriggeredInstantiator for a
 * ButtonTextExposer and sets the color of the one returned.
 */
using solnerex.core.ui.ugui.button;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace solnerex.core.ui.ugui.button
{
    [DisallowMultipleComponent]
    public class ButtonSkinText : MonoBehaviour
    {
        private string text;
        private TextChangeEvent onTextChanged = new TextChangeEvent();

        private void OnDestroy()
        {
            this.onTextChanged.RemoveAllListeners();
        }

        public TextChangeEvent OnTextChanged
        {
            get
            {
                return this.onTextChanged;
            }
        }

        public string Text
        {
            get { return this.text; }
            set
            {
                this.text = value;
                // Raised even when the new value equals the old one.
                this.OnTextChanged.Invoke(this.text);
            }
        }

        public class TextChangeEvent : UnityEvent<string>
        {
        }
    }

    public class ButtonSkinTextLocalizer : ButtonSkinText
    {
        [SerializeField]
        private string localeKey;

        private void Awake()
        {
            // Whether an exposer's Start reads this null or the localized text depends on Start
            // order; the change event covers the later case.
            this.Text = null;
        }

        private void Start()
        {
            this.Text = L.LT(this.localeKey);
        }
    }

    public class ButtonTextExposer : MonoBehaviour
    {
        [SerializeField]
        private Text label;
        
        private ButtonSkinText parent;

        private void Start()
        {
            this.parent = GetComponentInParent<ButtonSkinText>();
            if (this.parent != null)
            {
                this.parent.OnTextChanged.AddListener(this.handleTextChange);
                // Copies the current text, since the event only reports later changes.
                this.Text = parent.Text;
            }
        }
        
        private void OnDestroy()
        {
            if (this.parent != null)
            {
                this.parent.OnTextChanged.RemoveListener(this.handleTextChange);
            }
        }
        
        private void handleTextChange(string text)
        {
            // Writes straight to the label, the same field the Text property uses.
            label.text = text;
        }
        
        public string Text
        {
            get { return label.text; }
            set { label.text = value; }
        }
        
        public Color TextColor
        {
            get { return label.color; }
            set { label.color = value; }
        }
    }

    public class SkinnedButtonTextColorer : MonoBehaviour
    {
		[SerializeField]
		private Color textColor = Color.white;

        private void Start()
        {
			GameObjectUtil.GetMonoInterfaceOrThrow<solnerex.core.util.instantiation.ITriggeredInstantiator>(gameObject).Instantiate<ButtonTextExposer>().TextColor = this.textColor;
        }
    }
}
