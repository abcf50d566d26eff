using System.Collections;

namespace solnerex.core.endorsement
{
    /// <summary>
    /// Subscribed to an endorser; handles each request it endorses, and may deny it.
    /// </summary>
    public interface IRequestHandler<T> where T : Request
    {
        IEnumerator Handle(T request);
    }
}
