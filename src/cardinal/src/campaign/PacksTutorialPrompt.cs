/*
 * Hides packDoinker when the object wakes. SetButtonStatusesFromFunnel then acts only while the
 * pack-tutorial preference is on: it enables one set of buttons, disables another and shows
 * packDoinker.
 */
using System.Collections.Generic;
using cardinal.preferences;
using solnerex.core.settings.serverSettings;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.campaign
{
    public class PacksTutorialPrompt : MonoBehaviour
    {
        [SerializeField]
        private GameObject packDoinker;
        [SerializeField]
        private List<Button> buttonsToDisable;
        [SerializeField]
        private Button[] buttonsToEnable;

        private void Awake()
        {
            packDoinker.SetActive(false);
        }

        public void SetButtonStatusesFromFunnel()
        {
            // With the preference off, nothing changes: the buttons keep their state and
            // packDoinker stays hidden.
            if (Prefs.ShowPackTutorial)
            {
                foreach (Button button in buttonsToEnable)
                {
                    button.interactable = true;
                }
                // The disable loop runs after the enable loop, so a button listed in both sets
                // ends up non-interactable.
                foreach (Button button in buttonsToDisable)
                {
                    button.interactable = false;
                }

                packDoinker.SetActive(true);
            }
        }
    }
}
