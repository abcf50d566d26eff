/*
 * Friend invite naming its inviter and invitee, covariant in the user type.
 */
namespace solnerex.core.social
{
    public interface ISocialFriendInvite<out TUser> where TUser : ISocialUser
    {
        TUser Inviter { get; }
        TUser Invitee { get; }
    }
}
