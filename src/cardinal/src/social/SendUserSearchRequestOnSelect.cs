/*
 * Starts a user search command from the input field's text, tagged with the configured dialog type
 * (REQUEST by default); an unassigned field sends an empty term.
 */
using UnityEngine;
using UnityEngine.UI;
using solnerex.core.commands;
using cardinal.src.social.data;

namespace cardinal.src.social
{
    public class SendUserSearchRequestOnSelect : MonoBehaviour
    {        
        [SerializeField]
        InputField input;
        [SerializeField]
        private SocialSearchDialogModeData.SocialSearchDialogType targetType = SocialSearchDialogModeData.SocialSearchDialogType.REQUEST;

        public void Event_SendFriendRequest()
        {
            CommandUtil.Execute(new SocialSearchForUserCommand(input != null ? input.text : string.Empty, targetType));
        }
    }
}
