/*
 * Keeps one AnimatedToggle of the array selected, highlighted and non-interactive, returning the
 * previous selection to normal and raising the new one's onSelected.
 */
using UnityEngine;

namespace lotus {
    public class AnimatedToggleGroup : MonoBehaviour
    {
        public AnimatedToggle[] toggles;

        private AnimatedToggle selected = null;

        /// <summary>
        /// Init sets interactable back to true on every toggle, so an existing selection is locked
        /// and re-highlighted here; on the first enable the first toggle is chosen, which needs a
        /// non-empty array.
        /// </summary>
        private void OnEnable() {
            foreach (AnimatedToggle toggle in toggles) {
                toggle.Init(this);
            }

            if (selected != null) {
                selected.interactable = false;
                selected.anim.SetTrigger("Highlighted");
            } else {
                setSelected(toggles[0]);
            }
        }

        public void OnClick(AnimatedToggle toggle) {
            setSelected(toggle);
        }

        private void setSelected(AnimatedToggle toggle) {
            Debug.Log("[AnimatedToggleGroup] setSelected:" + toggle);
            if (selected == toggle) {
                return;
            }

            if (selected != null) {
                selected.anim.SetTrigger("Normal");
                selected.interactable = true;
            }

            selected = toggle;
            selected.anim.SetTrigger("Highlighted");
            selected.interactable = false;
            selected.onSelected.Invoke();
        }

    }
}
