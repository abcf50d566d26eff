using System.Collections.Generic;

using System.Linq;

using cardinal.src.rewards.data;

using solnerex.core.data.composition;

namespace cardinal.src.rewards.rendering {
    /// <summary>
    /// Rewards object
    /// </summary>
    /// <para>
    /// The <see cref="RewardsModel"/> aggregates additional features of rewards rendering and overall aesthetics.
    /// </para>
    public class RewardsModel {

        /// <summary>
        /// Get the list of granted rewards data to present
        /// </summary>
        public IList<RewardBatch> Batches;

        /// <summary>
        /// Test reward battle identifier
        /// </summary>
        /// <returns>
        /// True if the rewards session is part of a test,
        /// otherwise false.
        /// </returns>
        public readonly bool Testing;

        /// <summary>
        /// Create a rewards representation object
        /// </summary>
        /// <param name="batches">
        /// The list of rewards data
        /// </param>
        /// <param name="testing">
        /// Is this for the test battle cheat?
        /// </param>
        public RewardsModel(IList<RewardBatch> batches, bool testing = false) {
            // Stored as given, not copied; later changes to the caller's list show up here, and
            // null is not rejected.
            Batches = batches;
            Testing = testing;
        }

        /// <summary>
        /// Convenience overload for a single batch; wraps it in a one-element list so Batches is
        /// never a bare item.
        /// </summary>
        public RewardsModel(RewardBatch batch, bool testing = false) :
            this(new[] { batch }.ToList(), testing) {
        }

    }
}
