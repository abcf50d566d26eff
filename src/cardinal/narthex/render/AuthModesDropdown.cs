/*
 * Dropdown view for authentication modes that turns each option into a display label. The dropdown
 * is made non-interactive when there is at most one option.
 */
using cardinal.narthex.data;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.narthex.render
{
    [RequireComponent(typeof(Dropdown))]
    public class AuthModesDropdown : DropdownSubscriber<AuthModesData, string>
    {
        protected override void modelChanged()
        {
            base.modelChanged();
            dropdown.interactable = model.Options.Count > 1;
        }

        protected override Dropdown.OptionData optionToDropdownData(string option)
        {
            switch (option)
            {
                default:
                    return new Dropdown.OptionData(option);
                // Two mode names get their own display labels; every other string is shown
                // unchanged.
                case "Hydra":
                    return new Dropdown.OptionData("BEAM");
                case "sha1":
                    return new Dropdown.OptionData("Digest");
            }
        }
    }
}
