/*
 * Plays one named ambient sound while the component is enabled, and stops it when the component is
 * disabled, destroyed or Stop is called.
 */
using UnityEngine;
using cardinal.src.audio;

namespace cardinal.src.campaign
{
    public class MographAmbientSound : MonoBehaviour
    {
        private AudioObject soundInstance;

        [SerializeField]
        private string sound = string.Empty;

        private void OnEnable()
        {
            startSound();
        }

        private void Reset()
        {
            // Editor defaults: for an object named "Rain", sound becomes "Story2D/Rain".
            sound = "Story2D/" + name;
        }

        private void OnDisable()
        {
            stopSound();
        }

        private void OnDestroy()
        {
            stopSound();
        }

        public void Stop()
        {
            stopSound();
        }

        private void startSound()
        {
            // A new instance starts only when none is held or the held one has finished, so
            // re-enabling does not layer copies.
            if (soundInstance == null || !soundInstance.IsPlaying())
                soundInstance = AudioUtil.Play(sound);
        }

        private void stopSound()
        {
            if (soundInstance != null)
            {
                soundInstance.Stop();
                // Cleared so the next startSound creates a fresh instance.
                soundInstance = null;
            }
        }
    }
}
