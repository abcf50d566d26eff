/*
 * Keeps the required Image disabled until the label has text, then enables it once.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.ui
{
    [RequireComponent(typeof(Image))]
    public class SetImageActiveFromLabelContent : MonoBehaviour
    {
        [SerializeField]
        private Text label;

        private IEnumerator Start()
        {
            // Polled once per frame; nothing here disables the image again if the text later
            // becomes empty.
            while (label.text == string.Empty)
            {
                yield return null;
            }

            GetComponent<Image>().enabled = true;

        }

    }
}
