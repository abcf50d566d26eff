/*
 * Keeps the UI Dropdown on the same object in sync with an ACSelectOne model both ways. When the
 * model changes, options and selected index are rebuilt from it and the control enabled; when the
 * user picks an option, the index is written back to the model. The listener added in Awake is
 * removed on destroy.
 */
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.account.creation
{
    public abstract class ACDropdown<T> : Subscriber<T> where T : ACSelectOne
    {
        Dropdown dropdown;

        private void Awake()
        {
            GameObjectUtil.GetComponentOrThrow(this, out dropdown);
            dropdown.onValueChanged.AddListener(valueChanged);
        }

        protected override void modelChanged()
        {
            base.modelChanged();

            dropdown.options.Clear();
            dropdown.options.AddRange(this.model.GetOptions());
            dropdown.value = this.model.SelectedIndex;
            dropdown.interactable = true;
            dropdown.RefreshShownValue();
        }

        private void valueChanged(int selectedIndex)
        {
            // Selections made before a model is assigned are ignored.
            if (this.model != null)
            {
                this.model.SelectedIndex = selectedIndex;
            }
        }

        protected override void onDestroy()
        {
            base.onDestroy();
            if (dropdown != null)
            {
                dropdown.onValueChanged.RemoveListener(valueChanged);
            }
        }
    }
}
