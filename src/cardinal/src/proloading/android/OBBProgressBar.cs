/*
 * On start shows a progress dialog under the panel root, fed with progress data from the OBB check
 * controller, and steps through the panel's sequence before closing it.
 */
using cardinal.src.dialogs;
using cardinal.src.login;
using solnerex.core.android.obb;
using solnerex.core.data.composition;
using System.Collections;
using UnityEngine;

namespace cardinal.src.proloading.android
{
    internal class OBBProgressBar : MonoBehaviour
    {
        [UnityEngine.SerializeField]
        RectTransform panelRoot;
        [UnityEngine.SerializeField]
        FlatDialog progressBarPrefab;
        [UnityEngine.SerializeField]
        EventyCheckForObb progressController;

        void Start() {
            StartCoroutine(ShowProgress());
        }

        private IEnumerator ShowProgress() {
            ShowPanel progress = new ShowPanel(this.panelRoot, this.progressBarPrefab, new DataComposition(new ProgressData(this.progressController)));

            // Yielding each step keeps the coroutine running until the panel's sequence ends, and
            // Close runs only after that.
            foreach (var step in progress) {
                yield return step;
            }

            progress.Close();
        }
    }
}
