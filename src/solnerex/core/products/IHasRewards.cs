/*
 * Exposes a list of RewardDefinition entries.
 */
using System.Collections.Generic;

namespace solnerex.core.products {
    public interface IHasRewards {
        IList<RewardDefinition> Rewards{get;}
    }
}
