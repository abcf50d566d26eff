/*
 * Exposes a Copy method that passes the text to Clipboard.SetText with false as the second
 * argument.
 */
using UnityEngine;

namespace solnerex.core.util
{
    class CopyToClipboard : MonoBehaviour
    {
        public void Copy(string text)
        {
            Clipboard.SetText(text, false);
        }
    }
}
