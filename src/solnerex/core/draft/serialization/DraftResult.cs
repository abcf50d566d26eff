using core.data.JSON;

namespace solnerex.core.draft.serialization
{
    /// <summary>
    /// How a finished draft ended (won, lost, no record); abstract, so reading it from JSON depends
    /// on the type hint to pick a subclass.
    /// </summary>
    [TypeHinting("name")]
    public abstract class DraftResult
    {
    }
}
