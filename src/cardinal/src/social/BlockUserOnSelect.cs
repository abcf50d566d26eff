/*
 * Blocks a user from the UI by passing the subscribed Friend model to the social provider when the
 * event fires.
 */
using cardinal.src.social.data;
using cardinal.src.social.provider;
using solnerex.core;

namespace cardinal.src.social
{
    public class BlockUserOnSelect : Subscriber<Friend>
    {
        public void Event_BlockUser()
        {
            var socialProvider = Finder.FindOrThrow<ISocialProvider>();

            socialProvider.BlockUser(model);
        }
    }
}
