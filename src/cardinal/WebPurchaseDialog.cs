namespace cardinal
{
    using cardinal.src.dialogs;
    using UnityEngine;
    using ZenFulcrum.EmbeddedBrowser;

    /// <summary>
    /// Web browser subscriber for in-app purchase.
    /// </summary>
    public class WebPurchaseDialog : MonoBehaviour
    {
        /// <summary>
        /// Reference to browser.
        /// </summary>
        [SerializeField]
        private Browser webBrowser = null;

        /// <inheritdoc cref="MonoBehaviour.Start"/>
        private void Start()
        {
            // The embedded browser functions are registered only off mobile platforms.
            if (Application.isMobilePlatform == false)
            {
                // Throws if no IDialog is on this object, because the browser callbacks need a
                // dialog to close.
                var dialog = this.GetMonoInterfaceOrThrow<IDialog>();
                this.webBrowser.RegisterFunction("CloseUnityDialog", x => dialog.Close());
                // Any message from the page also just closes the dialog.
                this.webBrowser.RegisterFunction("UnityMessage", x => dialog.Close());
                // Opens the link in the system browser instead of inside the embedded one.
                this.webBrowser.RegisterFunction("UnityOpenWebPage", x => this.openURL((string)x[0]));
                this.webBrowser.RegisterFunction("UnityRedirect", x => this.webBrowser.LoadURL((string)x[0], true));
            }
        }

        /// <summary>
        /// Open the current url.
        /// </summary>
        /// <param name="url">Url to open.</param>
        private void openURL(string url)
        {
            Debug.Log("WebPurchaseDialog - Navigating to external url: " + url);
            Application.OpenURL(url);
        }
    }
}
