using System.Collections;

using cardinal.adventure;
using cardinal.adventure.commands;
using cardinal.src.gauntlet;
using cardinal.src.login;

using solnerex.core.ui.ugui.button;

using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.settings.ui {
    /// <summary>
    /// The definition of how the button should behave
    /// in given circumstances when clicked.
    /// </summary>
    [RequireComponent(typeof(ButtonSkinText))]
    public class ResignOrConcedeButton : OptionsMenuButton
    {

        /// <summary>
        /// Static options data container for configuring the ResignOrConcedeButton description
        /// and the action appropriate to the client's status.
        /// <seealso cref="ResignOrConcedeButton"/>
        /// </summary>
        private OptionsMenuConfiguration config;

        /// <summary>
        /// Polls <see cref="OptionsMenuConfiguration"/> for if the player's status is one where they
        /// can surrender the remainder of a round for an adventure, or outright resign
        /// from the round entirely if they are already outside of adventure mode.
        /// </summary>
        protected override void dataChanged() {
            config = data.GetOne<OptionsMenuConfiguration>();
            // Adventure and gauntlet show the resign label; anywhere else shows concede.
            GetComponent<ButtonSkinText>().Text = (!config.InAdventure && !config.InGauntlet) ? L.LT("options.buttons.concede") : L.LT("options.buttons.resign");
        }

        protected override void clickOperation() {
            // Passes the config captured at the last data change, so the action matches the label
            // shown.
            model.PostCloseRoutine = resign(config, model);
        }


        private static IEnumerator resign(OptionsMenuConfiguration config, OptionsMenuReturnData returnData) {
            if(config.InAdventure) {
                var resign = new ResignAdventure();
                yield return resign;
                // If the player backs out of the resign, the options menu reopens.
                returnData.Reopen = !resign.Resigned;
            } else if(config.InGauntlet) {
                var resign = new ResignGauntlet();
                yield return resign;
                returnData.Reopen = !resign.Resigned;
            } else {
                var resign = new ConcedeMatch();
                yield return resign;
                // Ending in any other context is a match concede; a cancelled concede likewise
                // reopens the menu.
                returnData.Reopen = !resign.Conceded;
            }
        }
    }
}
