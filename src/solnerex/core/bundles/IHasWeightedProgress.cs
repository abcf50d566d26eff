using solnerex.core.data;

namespace solnerex.core.bundles
{
    /// <summary>
    /// Progress of a job of Count items, so that several jobs can be summed by their weight.
    /// </summary>
    public interface IHasWeightedProgress : IHasProgress
    {
        int Count { get; }
    }
}
