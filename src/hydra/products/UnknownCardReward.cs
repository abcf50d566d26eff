using solnerex.core.products;

namespace hydra.products
{
    //A card reward for a card the client does not know about (for instance losers rewards)
    public class UnknownCardReward : RewardDefinition
    {
        /// <summary>
        /// Stores no card identity, only what RewardDefinition holds.
        /// </summary>
        public UnknownCardReward()
        {
            
        }
    }
}
