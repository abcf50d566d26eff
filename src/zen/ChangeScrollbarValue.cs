/*
 * Moves a Scrollbar's value by one step times scrollSpeed, up or down, taking the bar's direction
 * into account.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace zen {
    [RequireComponent(typeof(Scrollbar))]
    public class ChangeScrollbarValue : UIBehaviour {
        [SerializeField] float scrollSpeed = 1f;

        #region Helpers
        public void Increment() {
            changeValue(true);
        }

        public void Decrement() {
            changeValue(false);
        }

        void changeValue(bool increment) {
            var scrollbar = GetComponent<Scrollbar>();
            // With numberOfSteps 5 the step is 1/(5-1) = 0.25; with 0 or 1 steps, which means a
            // continuous bar, it falls back to 0.1.
            var percentVisible = scrollbar.numberOfSteps <= 1 ? 0.1f : 1f / (scrollbar.numberOfSteps - 1);
            var isReversed = scrollbar.direction == Scrollbar.Direction.RightToLeft ||
                             scrollbar.direction == Scrollbar.Direction.TopToBottom;
            var scrollAmount = (increment ? 1f : -1f) * scrollSpeed * percentVisible;

            // For example, value 0.5, step 0.25 and speed 1: Increment gives 0.25 on a normal bar
            // and 0.75 on a RightToLeft or TopToBottom bar.
            scrollbar.value = isReversed ? scrollbar.value + scrollAmount : scrollbar.value - scrollAmount;
        }
        #endregion
    }
}
