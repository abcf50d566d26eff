using cardinal.src.dialogs;
using cardinal.src.entitlements;
using cardinal.src.glossary;
using cardinal.src.ui.commands;

using UnityEngine;

namespace cardinal.src.settings.ui {
    /// <summary>
    /// Determines which menu option this button will carry out once it is clicked.
    /// </summary>
    public class MiscellaneousOptionsButton : OptionsMenuButton {

        /// <summary>
        /// Determines operation behavior of this button when clicked.
        /// </summary>
        [SerializeField]
        private MenuOptions associatedOption;

        /// <summary>
        /// Performs one of several actions, as determined by <see cref="associatedOption"/>.
        /// </summary>
        protected override void clickOperation() {
            // Each option sets the routine run after the dialog closes; Glossary, Credits and
            // Entitlements also ask for the menu to reopen afterward, Exit and Logout do not.
            switch(associatedOption) {
                case MenuOptions.Exit:
                    model.PostCloseRoutine = new ExitApplication();
                    break;
                case MenuOptions.Logout:
                    model.PostCloseRoutine = new Logout(true);
                    break;
                case MenuOptions.Glossary:
                    model.Reopen = true;
                    model.PostCloseRoutine = new ShowGlossary();
                    break;
                case MenuOptions.Credits:
                    // The credits address is given as a localization key, not a literal address.
                    model.PostCloseRoutine = new ShowCredits("url.credits");
                    model.Reopen = true;
                    break;
				case MenuOptions.Entitlements:
					model.PostCloseRoutine = new ShowEntitlementsAwarded();
					model.Reopen = true;
					break;
			}
          
        }
    }
}
