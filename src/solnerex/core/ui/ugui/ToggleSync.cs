/*
 * Makes this GameObject active only while its own Toggle is on, syncing once in Awake and on each
 * value change.
 */
using UnityEngine;
using UnityEngine.UI;

namespace solnerex.core.ui.ugui
{
    [RequireComponent(typeof(Toggle))]
    class ToggleSync : MonoBehaviour
    {
        private Toggle button;
        void Awake()
        {
            button = this.GetComponent<Toggle>();
            this.button.onValueChanged.AddListener(x => Sync());
            Sync();
        }

        public void Sync()
        {
            // Turning the toggle off deactivates the object that holds the toggle itself.
            gameObject.SetActive(button.isOn);
        }
    }
}
