/*
 * Shows the dialog title from DialogTitleData. When there is no text, the whole title root is
 * hidden, so the layout has no empty title area.
 */
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.dialogs.dataRenderers
{
    public class DialogTitleText : VersionedSubscriber<DialogTitleData>
    {
        [SerializeField]
        private GameObject root = null;

        [SerializeField]
        private Text label = null;

        private void Awake()
        {
            root.SetActive(false);
            label.text = string.Empty;
        }

        protected override void dirtyUpdate()
        {
            // Null and empty display text both count as no title.
            if (string.IsNullOrEmpty(model.Text.DisplayText))
            {
                root.SetActive(false);
                label.text = string.Empty;
            }
            else
            {
                root.SetActive(true);
                label.text = model.Text.DisplayText;
            }
        }
    }
}
