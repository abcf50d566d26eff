/*
 * Drives the add-friend button on a viewed profile. If the profile's account is in the provider's
 * blocked list, the button offers to unblock; otherwise it offers to send a friend request. Each
 * model refresh recomputes the blocked state and caches the matching Friend for the click handler.
 * The button is disabled after either command is sent.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using solnerex.core.ui.ugui.button;
using System.Collections.Generic;
using solnerex.core;
using solnerex.core.commands;
using cardinal.src.social.provider;
using solnerex.core.localization;
using cardinal.account;
using cardinal.src.social.data;
using cardinal.src.profile.data;

namespace cardinal.src.social
{
    class SocialProfileAddFriendRequest : VersionedSubscriber<ProfileData>
    {
        [SerializeField]
        Button addFriendButton;
        [SerializeField]
        ButtonTextExposer exposer;
        ISocialProvider socialProvider;
        bool isBlockedUserProfile;
        Friend friendModel;

        private void Awake()
        {
            Finder.FindOrThrow(out socialProvider);
        }

        protected override void dirtyUpdate()
        {
            isBlockedUserProfile = isBlockedUser(out friendModel);
            exposer.Text = isBlockedUserProfile
                ? new LocalizedString("social.unblockfriend.button.label")
                : new LocalizedString("social.addfriend.button.label");

        }

        /// <summary>
        /// Scans the list linearly and compares account IDs. It returns true with the first match,
        /// or false with a null out value when the profile is not blocked.
        /// </summary>
        private bool isBlockedUser(out Friend blockedFriend)
        {
            blockedFriend = null;
            foreach (Friend blockedUser in socialProvider.CurrentBlockedUsers)
            {
                if(blockedUser.AccountID.Equals(model.Profile.AccountID))
                {
                    blockedFriend = blockedUser;
                    return true;
                }
            }

            return false;
        }

        public void Event_SendUserFriendUpdateSelectedProfile()
        {
            if (isBlockedUserProfile)
            {
                CommandUtil.Execute(new SendUpdateFriendBlockedStatusRequestCommand(friendModel, addFriendButton));
            }
            else
            {
                List<BEAMID> targetList = new List<BEAMID>();
                targetList.Add(model.Profile.AccountID);
                CommandUtil.Execute(new SendFriendRequestForSelectedUserCommand(targetList));
            }
            // Disabled as soon as either request is issued, whatever its outcome; the unblock
            // command is also handed the button.
            addFriendButton.interactable = false;
        }
    }
}
