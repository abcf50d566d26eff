/*
 * Versioned model reporting network health and whether it is initialized. Good is the first
 * member, so it is the default health value.
 */
namespace solnerex.core.networking
{
    public enum NetworkHealth
    {
        Good,
        Warning,
        Error,
        Disconnected
    }

    public interface INetworkStatusSource : IVersionedModel
    {
        NetworkHealth Health { get; }
        bool Initialized { get; }
    }
}
