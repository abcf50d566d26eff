/*
 * Plays an open sound on enable and a close sound when this object's CanvasGroup alpha falls below
 * 1 after having reached 1. The alpha is polled every frame.
 */
using UnityEngine;

namespace cardinal.src.audio
{
    public class DropdownSounds : MonoBehaviour
    {
        [SerializeField]
        string openSound;
        [SerializeField]
        string closeSound;
        [SerializeField]
        bool soundFollowsTransform;

        bool open;

        CanvasGroup canvasGroup;

        void OnEnable()
        {
            playAudio(true);
            // The CanvasGroup must be on this same object; Update reads its alpha every frame.
            canvasGroup = GetComponent<CanvasGroup>();
        }

        void Update()
        {
            // Open is armed only at full alpha, so a group still fading in does not play the close
            // sound.
            if (!open && canvasGroup.alpha == 1)
            {
                open = true;
            }
            else if (open && canvasGroup.alpha < 1)
            {
                open = false;
                playAudio(false);
            }
        }

        void playAudio(bool opening)
        {
            string audioToPlay = (opening) ? openSound : closeSound;
            if (soundFollowsTransform)
            {
                AudioUtil.Play(audioToPlay, transform);
            }
            else
            {
                AudioUtil.Play(audioToPlay, transform.position);
            }
        }
    }
}
