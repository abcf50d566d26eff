/*
 * Plays the sound named by substituting addedText into the format; "sfx_{0}" with "win" plays
 * "sfx_win".
 */
using UnityEngine;

namespace cardinal.src.audio
{
    public class PlayFormattedAudio : MonoBehaviour
    {
        [SerializeField] private string format;

        public void PlaySound(string addedText)
        {
            AudioController.Play(string.Format(format, addedText));
        }
    }
}
