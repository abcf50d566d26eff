/*
 * Command that requests the pending ranked rewards and waits for the reply. execute registers
 * handlers for the rewards message and for disconnection before writing the request. It yields
 * until either handler clears the waiting flag, then removes both handlers. A rewards message sets
 * Success and fills Rewards; a disconnect ends the wait with Success false.
 */
using cardinal.src.ranked.messages.incoming;
using cardinal.src.ranked.messages.outgoing;
using cardinal.src.rewards.data;
using solnerex.core.commands;
using solnerex.core.session;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Collections;

namespace cardinal.src.ranked.commands
{
    public class ClaimRankedRewards : Command
    {
        private readonly List<RewardComponent> rewards;
        private readonly SessionProvider session;
        public readonly ReadOnlyCollection<RewardComponent> Rewards;
        public bool Success { get; private set; }
        private bool waiting;

        public ClaimRankedRewards(SessionProvider session)
        {
            this.session = session;

            rewards = new List<RewardComponent>();
            // Rewards is a read-only view over the same list, so rewards the handler adds appear
            // in it.
            Rewards = rewards.AsReadOnly();
        }

        protected override IEnumerator execute()
        {
            //add listeners
            session.AddListener<SessionProvider.Disconnected>(handle);
            session.AddListener<PendingRankedRewardsMsg>(handle);

            waiting = true;
            //request trigger to server for claiming the reward
            session.Write(new RequestRankedRewards()); 

            //wait for process to finish
            while(waiting)
            {
                yield return null;
            }

            //remove listeners
            session.RemoveListener<SessionProvider.Disconnected>(handle);
            session.RemoveListener<PendingRankedRewardsMsg>(handle);

        }

        private void handle(PendingRankedRewardsMsg evt)
        {
            waiting = false;
            Success = true;
            // A message without a reward list still counts as success and leaves Rewards empty.
            if (evt.Rewards != null)
                rewards.AddRange(evt.Rewards.Select<solnerex.core.products.RewardDefinition, RewardComponent>(RewardComponent.Create));
        }

        private void handle(SessionProvider.Disconnected evt)
        {
            waiting = false;
            Success = false;
        }
    }
}
