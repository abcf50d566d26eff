/*
 * Dropdown for choosing a language, with all behaviour inherited from ACDropdown.
 */
using cardinal.src.foyer;

namespace cardinal.src.account.creation
{
    public class ACLanguageDropdown : ACDropdown<ACLanguage>
    {
    }
}
