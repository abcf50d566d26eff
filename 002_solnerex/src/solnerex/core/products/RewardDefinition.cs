using core.data.JSON;

namespace solnerex.core.products {
    /// <summary>
    /// A reward as the server describes it; the "name" field picks the subclass to read.
    /// Subclasses hold data only.
    /// </summary>
    [TypeHinting("name")]
    public abstract class RewardDefinition {
        protected RewardDefinition() {}
    }
}
