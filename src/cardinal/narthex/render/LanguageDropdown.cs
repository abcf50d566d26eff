/*
 * Locale dropdown whose options are icons only. Each locale's enum name fills iconPathFormat, and
 * the result is used to load a sprite from Resources.
 */
using cardinal.narthex.data;
using static TextLocalization;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.narthex.render
{
    [RequireComponent(typeof(Dropdown))]
    public class LanguageDropdown : DropdownSubscriber<LocaleDropdownData, Locale>
    {
        protected override Dropdown.OptionData optionToDropdownData(Locale option)
        {
            string spriteName = string.Format(iconPathFormat, EnumUtil.GetName(option));
            Sprite icon = Resources.Load<Sprite>(spriteName);
            // A missing sprite is logged and replaced by defaultIcon. For example, a locale named
            // X with no LocaleFlags/X sprite shows the default.
            if (icon == null)
            {
                Debug.LogErrorFormat("Could not find Locale icon sprite: \"{0}\"", spriteName);
                icon = defaultIcon;
            }
            return new Dropdown.OptionData(icon);
        }

        [SerializeField]
        Sprite defaultIcon;

        [SerializeField]
        string iconPathFormat = "LocaleFlags/{0}";
    }
}
