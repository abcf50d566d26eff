/*
 * A button model for one options-menu action. The constructor stores the action, then sets the
 * inherited Label to the localization key for that action. Any action without a case throws.
 */
using System;
using UnityEngine;

namespace cardinal.src.settings
{
    public class OptionsMenuButtonModel : SimpleDialogButtonModel
    {
        public readonly MenuOptions Action;

        /// <summary>
        /// Action must be assigned before initialize runs, because the switch reads it to pick the
        /// label key.
        /// </summary>
        public OptionsMenuButtonModel(MenuOptions action) : base(null, Flavors.DEFAULT, true)
        {
            Action = action;

            initialize();
        }

        private void initialize()
        {
            // Each case maps one action to its own key under options.buttons; Concede and Resign,
            // for example, get separate keys.
            switch (Action)
            {
                case MenuOptions.AudioSettings:
                    Label.Set("options.buttons.audio");
                    break;

                case MenuOptions.AudioVideoSettings:
                    Label.Set("options.buttons.videoaudio");
                    break;

                case MenuOptions.Concede:
                    Label.Set("options.buttons.concede");
                    break;

                case MenuOptions.Resign:
                    Label.Set("options.buttons.resign");
                    break;
                case MenuOptions.Glossary:
                    Label.Set("options.buttons.glossary");
                    break;

                case MenuOptions.Help:
                    Label.Set("options.buttons.help");
                    break;

                case MenuOptions.More:
                    Label.Set("options.buttons.more");
                    break;

                case MenuOptions.Logout:
                    Label.Set("options.buttons.logout");
                    break;

                case MenuOptions.Exit:
                    Label.Set("options.buttons.exit");
                    break;

                case MenuOptions.EULA:
                    Label.Set("options.buttons.eula");
                    break;

                case MenuOptions.TOS:
                    Label.Set("options.buttons.tos");
                    break;

                case MenuOptions.Conduct:
                    Label.Set("options.buttons.conduct");
                    break;

                case MenuOptions.Credits:
                    Label.Set("options.buttons.credits");
                    break;

                case MenuOptions.Privacy:
                    Label.Set("options.buttons.privacy");
                    break;

                // Any MenuOptions value without a case ends up here, so a new enum member needs a
                // matching case. The exception message is the literal word "action".
                default:
                    throw new ArgumentException("action");
            }
        }
    }
}
