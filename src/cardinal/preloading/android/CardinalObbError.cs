/*
 * Shows one of three error panels for a failed download, chosen by error code, with any unlisted
 * code showing the unknown panel; a progress change hides all three.
 */
using UnityEngine;

namespace cardinal.preloading.android {

    class CardinalObbError : MonoBehaviour {
        [SerializeField]
        GameObject noInternetError = null;
        [SerializeField]
        GameObject notEnoughStorageError = null;
        [SerializeField]
        GameObject unknownError = null;

        public void onError(solnerex.core.ErrorInfo error) {
            // Hiding every panel first means only the panel for the latest error stays visible.
            onProgressChanged();
            if (error.Code == 1000003) {
                noInternetError.SetActive(true);
            } else if (error.Code == 1000002) {
                notEnoughStorageError.SetActive(true);
            } else {
                unknownError.SetActive(true);
            }
        }

        public void onProgressChanged() {
            noInternetError.SetActive(false);
            notEnoughStorageError.SetActive(false);
            unknownError.SetActive(false);
        }
    }
}
