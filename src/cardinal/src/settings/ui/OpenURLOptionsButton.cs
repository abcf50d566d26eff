/*
 * On click, queues an OpenURL routine to run after the options dialog closes, with url passed
 * through L.LT.
 */
using cardinal.src.settings;

using UnityEngine;

namespace cardinal.src.settings.ui {
    public class OpenURLOptionsButton :OptionsMenuButton {

        [SerializeField]
        private string url;

        protected override void clickOperation() {
            model.PostCloseRoutine = new OpenURL(L.LT(url));
        }

        
    }
}
