/*
 * Opens a friend's profile from a UI event. A coroutine requests the profile for the subscribed
 * friend's account ID behind a spinner and waits for it. Only on success does it run a display
 * command with the returned profile; on failure it logs the friend and status and stops.
 */
namespace cardinal.src.social
{
    using solnerex.core.commands;
    using cardinal.src.profile.messages.commands;
    using cardinal.src.social.data;
    using UnityEngine;

    public class ViewUserProfileOnSelect : Subscriber<Friend>
    {
        public void Event_ViewProfile()
        {
            CommandUtil.Execute(this.fetchAndDisplayProfile(this.model));
        }

        private System.Collections.IEnumerator fetchAndDisplayProfile(Friend friend)
        {
            var getProfileCmd = new GetProfile(friend.AccountID);

            yield return CommandUtil.Execute(getProfileCmd.WithSpinner());
            // The status is checked only after the spinner-wrapped request has been yielded on, so
            // it reflects that request's outcome.
            if (!getProfileCmd.Status().Succeeded)
            {
                Debug.LogError("Failed to get profile data for friend: " + friend + " ... status: " + getProfileCmd.Status());
                yield break;
            }
            CommandUtil.Execute(new DisplayProfile(getProfileCmd.Profile));
        }
    }
}
