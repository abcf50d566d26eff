/*
 * Button for a message-of-the-day link, where MotdURLData carries the URL to open and the label
 * text. The child object stays hidden with an empty label until a model arrives.
 */
using solnerex.core.data.composition;
using UnityEngine;

namespace cardinal.src.broadcast.motd
{
    public class MotdURLButton : Subscriber<MotdURLData>
    {
        [SerializeField]
        private GameObject child;

        [SerializeField]
        private UnityEngine.UI.Text label;

        void Awake()
        {
            child.SetActive(false);
            label.text = string.Empty;
        }

        protected override void modelChanged()
        {
            base.modelChanged();

            // Each model change reveals the child and replaces the label text.
            child.SetActive(true);
            label.text = model.Text;
        }

        public void OpenURL()
        {
            // Without a model, clicking does nothing.
            if (model != null)
            {
                Application.OpenURL(model.URL);
            }
        }
    }

    /// <summary>
    /// Read-only pair of the link to open and the text shown on the button.
    /// </summary>
    public class MotdURLData : DataComponent
    {
        public readonly string URL;
        public readonly string Text;

        public MotdURLData(string url, string text )
        {
            URL = url;
            Text = text;
        }
    }
}
