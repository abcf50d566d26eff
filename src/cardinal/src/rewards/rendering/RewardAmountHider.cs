/*
 * Shows or hides its child from the reward's earned amount. The child is hidden when the amount is
 * exactly one or below one, each case switchable in the inspector, and shown otherwise.
 */
using cardinal.src.rewards.data;
using solnerex.core.data;
using UnityEngine;

namespace cardinal.src.rewards.rendering
{
    public class RewardAmountHider : Subscriber
    {
        [SerializeField] private GameObject child;
        [SerializeField] private bool hideIfOne = true;
        [SerializeField] private bool hideIfLessThanOne = true;

        private void Awake()
        {
            child.SetActive(false);
        }

        protected override void dataChanged()
        {
            base.dataChanged();

            int amount;

            AmountEarned amountEarned;
            if (data.TryGetOne(out amountEarned))
            {
                amount = amountEarned.Value;
            }
            else
            {
                // A reward without AmountEarned counts as 1, so when hideIfOne is set its amount
                // stays hidden.
                amount = 1;
            }

            // Examples: amount 0 with hideIfLessThanOne hides the child, amount 1 with hideIfOne
            // off shows it, and amount 3 always shows it.
            if (amount == 1 && hideIfOne)
            {
                child.SetActive(false);
            }
            else if (amount < 1 && hideIfLessThanOne)
            {
                child.SetActive(false);
            }
            else
            {
                child.SetActive(true);
            }
        }
    }
}
