/*
 * Shows a player's favor token count as text, left blank when the count is zero or less. It also
 * sets an optional animator's Visible flag from whether the count is non-zero. Each update enables
 * the animator, and a coroutine disables it again two seconds later.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using zen.data;

namespace zen.match.renderer {
    [RequireComponent(typeof(Text))]
    public class TokenCountRenderer : VersionedSubscriber<PlayerData> {
        Text textArea;
        int updateCount = 0;

        [SerializeField] Animator hideWhenZero = null;

        void Awake() {
            textArea = GetComponent<Text>();
            textArea.text = null;
        }

        /// <summary>
        /// Refreshes when enabled once a model is set, so the text reflects changes made while the
        /// object was inactive.
        /// </summary>
        protected override void onEnable() {
            if (model != null) {
                dirtyUpdate();
            }
        }

        protected override void dirtyUpdate() {
            if (gameObject.activeInHierarchy && hideWhenZero != null) {
                hideWhenZero.enabled = true;
                // ShowImmediate fires only on the second counted update and only for a positive
                // count; only updates made while active with an animator are counted.
                if (updateCount == 1) {
                    if (model.FavorTokenCount > 0) {
                        hideWhenZero.SetTrigger("ShowImmediate");
                    }
                }
                updateCount++;
                hideWhenZero.SetBool("Visible", model.FavorTokenCount != 0);
                // Each update starts its own two-second timer, and any earlier timer still running
                // can disable the animator before the latest one ends.
                StartCoroutine(DisableAnimator());
            }

            // A negative count shows as blank, the same as zero, though Visible stays true for it.
            textArea.text = model.FavorTokenCount > 0 ? model.FavorTokenCount.ToString() : "";
        }

        IEnumerator DisableAnimator() {
            yield return new WaitForSeconds(2f);
            hideWhenZero.enabled = false;
        }
    }
}
