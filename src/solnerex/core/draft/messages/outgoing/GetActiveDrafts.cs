using core.data.JSON;

namespace solnerex.core.draft.messages.outgoing
{
    /// <summary>
    /// Asks the server for every draft the account is in; answered with ActiveDrafts.
    /// </summary>
    [SolnerexJsonMessage(false)]
    public class GetActiveDrafts
    {
    }
}
