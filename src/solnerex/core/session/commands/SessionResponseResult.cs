/*
 * Session response outcomes. NONE is listed first, so it is the default value.
 */
namespace solnerex.core.session.commands
{
    public enum SessionResponseResult
    {
        NONE,
        Success,
        Failure,
        Error
    }
}
