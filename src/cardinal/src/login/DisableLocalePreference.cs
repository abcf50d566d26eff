/*
 * Shows the locale dropdown only while the locale provider is initialized and permits changes. It
 * starts hidden, finds the provider in Start and re-checks every frame. Initialized is tested
 * first so that LocaleChangeAllowed never throws.
 */
using UnityEngine;
using cardinal.src.localization;
using solnerex.core;

namespace cardinal.src.login
{
    public class DisableLocalePreference : MonoBehaviour
    {
        private LocaleProvider provider;
        [SerializeField] private GameObject dropdown;

        private void Awake()
        {
            dropdown.SetActive(false);
        }

        private void Start()
        {
            Finder.FindOrThrow(out provider);
        }

        private void Update()
        {
            bool isReady = provider.Initialized && provider.LocaleChangeAllowed;

            if (dropdown.activeSelf != isReady)
            {
                dropdown.SetActive(isReady);
            }
        }
    }
}
