/*
 * Binds a UI toggle to the audio setting that plays sound in the background, and hides itself on
 * mobile. The toggle stays non-interactable until both the toggle and the subscribed model exist.
 * At that point it takes the model's value and starts writing changes back to the model.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

using solnerex.core;

namespace cardinal.src.settings.ui
{
    [RequireComponent(typeof(Toggle))]
    public class PlaySoundInBackgroundToggle : Subscriber<AudioSettingsData>
    {
        private Toggle toggle;

        private bool initialized;

        private void Awake()
        {
            // On mobile the object is deactivated and the rest of Awake is skipped, so toggle is
            // never assigned.
            if (Application.isMobilePlatform)
            {
                gameObject.SetActive(false);
                return;
            }

            GameObjectUtil.GetComponentOrThrow<Toggle>(this, out toggle);
            if (!tryInitializeToggle())
            {
                toggle.interactable = false;
            }
        }

        protected override void onDestroy()
        {
            base.onDestroy();

            // The listener is removed only if it was added, which happens only once initialization
            // has succeeded.
            if (initialized)
            {
                toggle.onValueChanged.RemoveListener(setValue);
            }
        }

        protected override void modelChanged()
        {
            base.modelChanged();

            this.tryInitializeToggle();
        }

        private bool tryInitializeToggle()
        {
            if (toggle != null && model != null)
            {
                toggle.interactable = true;
                toggle.isOn = model.PlaySoundInBackground;
                toggle.onValueChanged.AddListener(setValue);
                initialized = true;
            }
            return initialized;
        }

        private void setValue(bool newValue)
        {
            model.PlaySoundInBackground = newValue;
        }
    }
}
