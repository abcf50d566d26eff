/*
 * Plays an open sound when enabled, then polls each frame for a child named "Dropdown List". The
 * child appearing plays the open sound, and its CanvasGroup dropping below full alpha after
 * reaching it plays the close sound. The closing flag holds until the child is gone, so the close
 * sound plays once per close.
 */
using UnityEngine;

namespace cardinal.src.audio
{
    class DropdownAudioControl : MonoBehaviour
    {
        [SerializeField]
        string openSound;
        [SerializeField]
        string closeSound;
        [SerializeField]
        bool soundFollowsTransform;

        bool open;
        bool dropdownListLoaded;

        bool closing;

        CanvasGroup dropdownListCanvas;

        void OnEnable()
        {
            playAudio(true);    
        }

        void Update()
        {
            if (!open && transform.FindChild("Dropdown List") != null)
            {
                open = true;
                playAudio(open);
                dropdownListCanvas = transform.FindChild("Dropdown List").GetComponent<CanvasGroup>();
            }
            else if (open && !closing && dropdownListLoaded && dropdownListCanvas.alpha < 1)
            {
                closing = true;
                playAudio(false);
            }

            // Computed after the branches, so the close check uses the previous frame's value; a
            // list still fading in (never yet at alpha 1) does not trigger the close sound.
            dropdownListLoaded = dropdownListCanvas != null && dropdownListCanvas.alpha == 1;

            if (closing)
            {
                // Once the child is destroyed, open and closing reset together, so the next list
                // that appears plays the open sound again.
                open = transform.FindChild("Dropdown List") != null;
                closing = open;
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
