/*
 * One entry in the language combo box. It hides itself on awake, and when init is called it shows
 * itself and passes its locale to the icon renderer.
 */
using solnerex.core;
using solnerex.core.ui.ugui;
using zen.src.preferences;

namespace cardinal.ui
{
    public class LanguageOption : ComboBoxNode<TextLocalization.Locale>
    {
        [UnityEngine.SerializeField]
        LanguageIconRenderer iconRenderer = null;

        protected override void awake()
        {
            gameObject.SetActive(false);
        }

        protected override void init(TextLocalization.Locale datum)
        {
            gameObject.SetActive(true);
            iconRenderer.Model = datum;
        }
    }
}
