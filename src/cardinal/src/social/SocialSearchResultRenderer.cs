/*
 * Renders search results as a toggle list and handles confirmation of the chosen user. Each model
 * refresh rebuilds the list from the results' compositions, shows the empty message when there are
 * none and reopens the dialog animation. Every frame, the toggle group state gates the confirm
 * button and both Enter-key handlers. Confirming either sends a friend request or fetches and
 * displays the profile, depending on the dialog mode.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine.UI;
using cardinal.src.social.data;
using System.Collections;
using cardinal.account;
using cardinal.data.components;
using solnerex.core;
using solnerex.core.localization;
using solnerex.core.commands;
using solnerex.core.layout.itemlist;
using solnerex.core.data.composition;
using cardinal.src.social.ui;
using cardinal.src.dialogs;
using cardinal.src.ui.commands;
using cardinal.src.profile.messages.commands;

namespace cardinal.src.social
{
    class SocialSearchResultRenderer : VersionedSubscriber<SocialSearchResultData>
    {
        [SerializeField]
        private ItemList list;
        [SerializeField]
        private ToggleGroup toggleGroup;
        [SerializeField]
        private SocialSearchErrorMessageRenderer emptyListMessage;
        [SerializeField]
        private Button confirmButton;
        [SerializeField]
        private SocialDialogAnimatorController animatorController;
        [SerializeField]
        private KeyPressInterpreter enterKeyPressInterpreter;
        [SerializeField]
        private KeyPressInterpreter keypadEnterPressInterpreter;
        /// <summary>
        /// Last seen toggle-group state, kept so the button and key handlers are updated only when
        /// it changes.
        /// </summary>
        private bool cachedAnyTogglesOn;

        protected override void dirtyUpdate()
        {
            refreshRenderer();
        }

        protected override void modelChanged()
        {
            refreshRenderer();
        }

        private void refreshRenderer()
        {
            var dataList = model.Results.Select(f => f.Composition).ToList();
            list.SetData(dataList);

            emptyListMessage.SetActive(dataList.Count == 0);
            // Uses the cached toggle state; if rebuilding the list changed the toggles, update
            // corrects the button on the next frame.
            confirmButton.interactable = cachedAnyTogglesOn;

            animatorController.Event_OpenDialog(Data);
        }

        protected override void update()
        {
            base.update();

            if ( toggleGroup.AnyTogglesOn() != cachedAnyTogglesOn )
            {
                cachedAnyTogglesOn = toggleGroup.AnyTogglesOn();
                confirmButton.interactable = cachedAnyTogglesOn;
                enterKeyPressInterpreter.enabled = cachedAnyTogglesOn;
                keypadEnterPressInterpreter.enabled = cachedAnyTogglesOn;
            }
        }

        public void Event_ConfirmSelectedUserForFriendRequest()
        {
            // Reads the Friend from the ToggleFriendSelection on the first active toggle; the
            // Enter handlers are enabled only while some toggle is on.
            Friend friend = toggleGroup.ActiveToggles().FirstOrDefault().gameObject.GetComponent<ToggleFriendSelection>().Model;
            SocialSearchDialogModeData.SocialSearchDialogType dialogType = model.Composition.TryGetOne<SocialSearchDialogModeData>().Type;

            // A mode other than REQUEST or SEARCH does nothing.
            if (dialogType == SocialSearchDialogModeData.SocialSearchDialogType.REQUEST )
            {
                List<BEAMID> targetList = new List<BEAMID>();
                targetList.Add(friend.AccountID);
                CommandUtil.Execute(new SendFriendRequestForSelectedUserCommand(targetList));
            }
            else if(dialogType == SocialSearchDialogModeData.SocialSearchDialogType.SEARCH )
            {
                CommandUtil.Execute(fetchAndDisplayProfile(friend));
            }
        }

        IEnumerator fetchAndDisplayProfile(Friend friend)
        {
            var getProfileCmd = new GetProfile(friend.AccountID);
            // Waits for the fetch, shown with a spinner, to finish before checking its status.
            yield return CommandUtil.Execute(getProfileCmd.WithSpinner());

            // On failure, only an error is logged and no profile is shown.
            if (!getProfileCmd.Status().Succeeded)
            {
                Debug.LogError("Failed to get profile data for friend: " + friend + " ... status: " + getProfileCmd.Status());
                yield break;
            }

            CommandUtil.Execute(new DisplayProfile(getProfileCmd.Profile));
        }
    }
}
