/*
 * Unblocks the selected user through the social provider, then clears the selection so no user
 * stays selected.
 */
using solnerex.core;
using UnityEngine;
using cardinal.src.social.provider;
using cardinal.src.social.data;
using solnerex.core.data;

namespace cardinal.src.social
{
    public class UnblockUserOnSelect : Subscriber<SelectedData<Friend>>
    {
        public void Event_UnblockUser()
        {
            var provider = Finder.FindOrThrow<ISocialProvider>();
            provider.UnblockUser(model.Selected);
            model.Selected = null;
        }
    }
}
