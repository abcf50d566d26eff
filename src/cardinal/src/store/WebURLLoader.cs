using cardinal.src.store.data;
using UnityEngine;
using UnityEngine.UI;
using ZenFulcrum.EmbeddedBrowser;

namespace cardinal.src.store
{
    /// <summary>
    /// Loads the model's URL into the embedded browser and sets PageLoaded once the page is ready.
    /// </summary>
    [RequireComponent(typeof(Browser))]
    public class WebURLLoader : Subscriber<WebURLData>
    {
        Browser webBrowser = null;
        protected override void modelChanged()
        {
            GetComponent<RawImage>().color = Color.black; //calling this as a safeguard against flickering on desktop login.
            // On mobile no page loads, so PageLoaded is not changed and the image stays black.
            if (!Application.isMobilePlatform)
            {
                // Reset before the load starts, since WhenReady may call back at once when the
                // browser is already ready; loadFinished then sets it to true.
                model.PageLoaded = false;
                webBrowser = GetComponent<Browser>();
                webBrowser.LoadURL(model.URL, true);
                webBrowser.WhenReady(loadFinished);
            }
        }

        private void loadFinished()
        {
            model.PageLoaded = true;
            GetComponent<RawImage>().color = Color.white;
        }
    }
}
