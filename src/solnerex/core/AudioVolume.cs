/*
 * Pairs a stored volume with a mute flag and derives the effective volume from both.
 */
using UnityEngine;
namespace solnerex.core
{
    public struct AudioVolume
    {
        public bool Muted;
        public float StoredVolume;

        public AudioVolume(float volume, bool muted)
        {
            StoredVolume = volume;
            Muted = muted;
        }

        public float Volume {
            get {
                // Muting gives zero; otherwise the stored value is clamped, so 1.4 gives 1 and
                // -0.2 gives 0.
                return (!Muted) ? Mathf.Clamp01(StoredVolume) : 0f;
            }
        }
    }
}
