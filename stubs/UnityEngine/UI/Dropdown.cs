// Stand-in for the game engine's UI Dropdown: a list of options and the index of the chosen one,
// shown in its caption; a change calls its onValueChanged listeners. No list is drawn.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    /// <summary>
    /// Keeps options and a chosen index shown in the caption; Show only sets isShown and builds no
    /// list, unlike Unity.
    /// </summary>
    public class Dropdown : Selectable
    {
        public class OptionData
        {
            public OptionData() { }

            public OptionData(string text)
            {
                this.text = text;
            }

            public OptionData(Sprite image)
            {
                this.image = image;
            }

            public OptionData(string text, Sprite image)
            {
                this.text = text;
                this.image = image;
            }

            public string text { get; set; }

            public Sprite image { get; set; }
        }

        public class DropdownEvent : UnityEvent<int> { }

        public DropdownEvent onValueChanged { get; set; } = new DropdownEvent();

        public List<OptionData> options { get; set; } = new List<OptionData>();

        public Text captionText { get; set; }

        public Image captionImage { get; set; }

        private int current;

        public int value
        {
            get { return current; }
            set
            {
                // With no options the clamp gives -1 and listeners get -1, whereas in play mode
                // Unity returns without changing the value.
                int newValue = Mathf.Clamp(value, 0, options.Count - 1);
                if (newValue == current)
                    return;
                current = newValue;
                RefreshShownValue();
                onValueChanged.Invoke(current);
            }
        }

        public void RefreshShownValue()
        {
            OptionData data = current >= 0 && current < options.Count ? options[current] : new OptionData();
            if (captionText != null)
                captionText.text = data.text ?? "";
            if (captionImage != null)
            {
                captionImage.sprite = data.image;
                captionImage.enabled = data.image != null;
            }
        }

        public void AddOptions(List<OptionData> options)
        {
            this.options.AddRange(options);
            RefreshShownValue();
        }

        public void AddOptions(List<string> options)
        {
            foreach (var text in options)
                this.options.Add(new OptionData(text));
            RefreshShownValue();
        }

        public void ClearOptions()
        {
            options.Clear();
            current = 0;
            RefreshShownValue();
        }

        public bool isShown { get; private set; }

        public void Show()
        {
            if (IsActive() && IsInteractable())
                isShown = true;
        }

        public void Hide()
        {
            isShown = false;
        }
    }
}
