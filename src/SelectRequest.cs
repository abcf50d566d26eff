using solnerex.core.match;

/// <summary>
/// A request to select one entity of the running offer; the selection control completes it with
/// whether the selection went through.
/// </summary>
public class SelectRequest
{
    public readonly EntityID EntityID;

    public SelectRequest(EntityID entityID)
    {
        EntityID = entityID;
    }

    /// <summary>
    /// Null until the request is done.
    /// </summary>
    public bool? Succeeded { get; private set; }

    public void Done(bool success)
    {
        Succeeded = success;
    }
}
