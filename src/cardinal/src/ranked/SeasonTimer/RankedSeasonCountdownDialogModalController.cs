/*
 * Shows a blocking modal image while the dialog is open. CloseDialog hides the image and
 * deactivates the assigned Dialog object.
 */
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.ranked.SeasonTimer
{
    [RequireComponent(typeof(Image))]
    class RankedSeasonCountdownDialogModalController : MonoBehaviour
    {
        #region Properties

        /// <summary>
        /// Optional; when it is null, CloseDialog only hides the image.
        /// </summary>
        public GameObject Dialog { get; set; }

        #endregion

        #region Member Functions

        public void DialogOpened()
        {
            GetComponent<Image>().enabled = true;
        }
        public void CloseDialog()
        {
            GetComponent<Image>().enabled = false;

            if (Dialog != null)
            {
                Dialog.SetActive(false);
            }
        }

        #endregion
    }
}
