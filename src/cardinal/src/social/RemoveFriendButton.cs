/*
 * Confirmation button that unfriends the selected friend through the social provider, looked up at
 * confirm time, once the shared confirmation dialog is accepted.
 */
using UnityEngine;
using cardinal.src.social.data;
using solnerex.core;

namespace cardinal.src.social
{
    public class RemoveFriendButton : SocialRequestConfirmationButton
    {
        protected override string title
        {
            get
            {
                return "social.removefriend.header.label";
            }

        }

        protected override void onConfirm(Friend selectedFriend)
        {
            Finder.FindOrThrow<cardinal.src.social.provider.ISocialProvider>().Unfriend(selectedFriend);
        }
    }
}
