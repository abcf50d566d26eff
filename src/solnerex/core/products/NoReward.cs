namespace solnerex.core.products {
    /// <summary>
    /// A reward slot that grants nothing.
    /// </summary>
    public class NoReward : RewardDefinition {
        public NoReward() {}
    }
}
