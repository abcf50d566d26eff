/*
 * Relationship states between two users on a friend list, from Invited through NoRelationship.
 */
namespace solnerex.core.social.data
{
    public enum FriendListStatus
    {
        Invited,
        Removed,
        Blocking,
        Blocked,
        Friends,
        NoRelationship
    }
}
