/*
 * Combo box for choosing the game's language. Start fills it with the locales that the icon
 * renderer has icons for and selects the saved locale. The dropdown is its own selected view, so
 * the selected value goes through Model. Setting Model shows the locale on the icon renderer. If
 * the locale differs from the saved preference, it also saves it, switches the current locale,
 * runs InitLocalization again and reloads the Menus scene.
 */
using solnerex.core;
using solnerex.core.ui.ugui;
using solnerex.core.commands;
using solnerex.core.localization;
using solnerex.core.data;

using zen.src.preferences;

namespace cardinal.ui
{
    public class LanguageDropdown: TypedComboBox<TextLocalization.Locale>, IView<TextLocalization.Locale>, IGameObject
    {
        [UnityEngine.SerializeField]
        LanguageOption languagePrefab = null;

        [UnityEngine.SerializeField]
        LanguageIconRenderer selectedLanguage = null;

        protected override void Start()
        {
            base.Start();
            SetItems(selectedLanguage.GetValidLanguages(), Prefs.SavedLocale.Get().Get());
        }

        public TextLocalization.Locale Model
        {
            get
            {
                return selectedLanguage.Model;
            }
            set
            {
                // The value is compared with the saved preference, not the displayed one, so
                // picking the language that is already saved only updates the icon and does not
                // reload.
                if (Prefs.SavedLocale.Get().Get() != value)
                {
                    // Save the prefs
                    Prefs.SavedLocale.Set(value);
                    TextLocalization.CurrentLocale = value;

                    // Run the flows to update the sqldb and data in general
                    Finder.FindOrThrow<CommandExecutor>().Execute(new InitLocalization(value));

                    // Reload the area to reload with new localized data
                    Finder.FindOrThrow<CommandExecutor>().Execute(new ChangeScene(SceneName.Menus));
                }

                // This runs in every case, so the icon follows the choice even when nothing was
                // saved.
                selectedLanguage.Model = value;
            }
        }

        protected override ComboBoxNode<TextLocalization.Locale> nodePrefab
        {
            get { return languagePrefab; }
        }

        protected override IView<TextLocalization.Locale> selectedRenderer
        {
            get { return this; }
        }

        UnityEngine.GameObject IGameObject.gameObject { get { return gameObject; } }
        UnityEngine.Transform IGameObject.transform { get { return transform; } }
    }
}
