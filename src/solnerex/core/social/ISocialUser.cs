/*
 * Social user identified by an AccountID. The generic form adds a current status and is covariant
 * in its type.
 */
using solnerex.core.account;

namespace solnerex.core.social
{
    public interface ISocialUser
    {
        AccountID AccountID { get; }
    }

    public interface ISocialUser<out TStatus> : ISocialUser
    {
        TStatus CurrentStatus { get; }
    }
}
