/*
 * Dropdown for choosing a security question, inheriting everything from ACDropdown.
 */
using cardinal.src.foyer;
using UnityEngine;
using UnityEngine.Events;
using cardinal.src.ui.inputField;

namespace cardinal.src.account.creation
{
    public class ACSecurityQuestionDropdown : ACDropdown<ACSecurityQuestion>
    {
    }
}
