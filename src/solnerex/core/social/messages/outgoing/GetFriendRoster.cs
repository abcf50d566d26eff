/*
 * Outgoing request with no fields that asks for the friend roster.
 */
namespace solnerex.core.social.messages.outgoing {
    [global::core.data.JSON.SolnerexJsonMessage(false)]
    public class GetFriendRoster {
    }
}
