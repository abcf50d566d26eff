/*
 * On Start, looks up the serialized sound name with the audio controller and plays it only if an
 * item comes back.
 */
using UnityEngine;
namespace cardinal.src.audio
{
    public class PlaySoundOnStart : MonoBehaviour
    {
        [SerializeField]
        private string sound = null;
        void Start()
        {
            AudioItem soundToPlay = AudioController.GetAudioItem(sound);
            if (soundToPlay != null)
            {
                AudioController.Play(sound);
            }
        }
    }
}
