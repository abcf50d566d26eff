/*
 * Unfriends the currently selected friend through the social provider, then clears the selection
 * so no friend stays selected afterward.
 */
using solnerex.core;
using UnityEngine;
using cardinal.src.social.provider;
using cardinal.src.social.data;
using solnerex.core.data;

namespace cardinal.src.social
{
    public class RemoveFriendOnSelect : Subscriber<SelectedData<Friend>>
    {
        public void Event_RemoveFriend()
        {
            var provider = Finder.FindOrThrow<ISocialProvider>();
            provider.Unfriend(model.Selected);
            model.Selected = null;
        }
    }
}
