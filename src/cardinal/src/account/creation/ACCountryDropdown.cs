/*
 * Dropdown for choosing a country, with all behaviour inherited from ACDropdown.
 */
using cardinal.src.foyer;
using UnityEngine.Events;
using cardinal.src.ui.inputField;

namespace cardinal.src.account.creation
{
    public class ACCountryDropdown : ACDropdown<ACCountry>
    {
    }
}
