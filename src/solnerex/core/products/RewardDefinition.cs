using core.data.JSON;
using JsonFx.Json;

namespace solnerex.core.products {
    /// <summary>
    /// A reward as the server describes it; the "name" field picks the subclass to read.
    /// Subclasses hold data only.
    /// </summary>
    [TypeHinting("name")]
    public abstract class RewardDefinition {
        [JsonName("name")] public string RewardType;
        [JsonName("rewardAmount")] public int RewardAmount;
        [JsonName("flavor")] public string Flavor;

        protected RewardDefinition() {}
    }
}
