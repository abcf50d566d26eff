/*
 * Base for interstitial dialogs whose OK button continues or hides.
 */
using UnityEngine;

namespace zen.src.menus
{
    public abstract class OkDialog : DialogRenderer, IInterstitial
    {
        protected OkDialog()
        {
        }

        public void Ok()
        {
            ContinueOrHide();
        }
    }
}
