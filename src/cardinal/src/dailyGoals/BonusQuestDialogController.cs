/*
 * Closes the nearest Dialog found on this object or its ancestors, and is meant to be used as a UI
 * close action.
 */
using cardinal.src.dialogs;
using UnityEngine;

namespace cardinal.src.dailyGoals
{
    class BonusQuestDialogController : MonoBehaviour
    {
        public void Close()
        {
            var dialogController = GetComponentInParent<Dialog>();
            dialogController.Close();
        }
    }
}
