using solnerex.core.data.composition;

namespace cardinal.src.social.data {
  /// <summary>
  /// Wraps the Friend who sent a request so it can be used as a data component.
  /// </summary>
  public class FriendRequest : DataComponent {
    public readonly Friend RequestingFriend;

    public FriendRequest(Friend requestingFriend) {
      RequestingFriend = requestingFriend;
    }
  }
}
