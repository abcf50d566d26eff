/*
 * When the dialog is dismissed with its never-ask toggle on, turns off the preference for
 * prompting about anonymous store use. If no toggle is assigned or the toggle is off, dismissing
 * changes nothing.
 */
using cardinal.preferences;
using cardinal.src.dialogs;
using solnerex.core.settings.serverSettings.definitions;
using UnityEngine.UI;
using UnityEngine;

namespace cardinal.src.login.anonymous
{
    [RequireComponent(typeof(FlatDialog))]
    class RegistrationPromptController : MonoBehaviour
    {
        FlatDialog dialog;
        
        [SerializeField]
        Toggle neverAskToggle = null;
        
        void Awake()
        {
            dialog = GetComponent<FlatDialog>();
        }

        public void Event_DismissForverIfNeeded()
        {
            if(neverAskToggle != null && neverAskToggle.isOn)
            {
                Prefs.NagAnonymousStoreUse.Set(false);
            }
        }
    }
}
