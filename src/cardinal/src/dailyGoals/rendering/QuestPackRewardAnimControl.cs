/*
 * Animates a pack reward counting into the player's owned packs. For pack rewards, modelChanged
 * shows the total minus the amount earned and loads the earned amount into the animator's
 * "Counter". Each Event_TriggerPackUpdate then moves one from the counter to the displayed total.
 * Other reward types hide the pack reward object.
 */
using cardinal.src.packOpening;
using cardinal.src.rewards.data;
using solnerex.core;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.dailyGoals.rendering
{
    public class QuestPackRewardAnimControl : Subscriber<RewardComponent>
    {
        [SerializeField] private Animator animator;
        [SerializeField] private Text packsCount;
        [SerializeField] private GameObject packReward;
        private uint ownedPacks;

        private string packCounterAnimParamName = "Counter";
        private string packRewardAnimParamName = "PackReward";

        public void Event_TriggerPackUpdate()
        {
            decrementIntParam(packCounterAnimParamName);
            ownedPacks++;
            packsCount.text = ownedPacks.ToString();
        } 

        protected override void modelChanged()
        {
            if (model.ContentType == InternalRewardType.Type.Pack)
            {
                AmountEarned rewardValue = model.Composition.GetOne<AmountEarned>();
                // For example, 5 openable packs with 3 earned shows 2; three
                // Event_TriggerPackUpdate calls bring the display to 5 and Counter to 0.
                ownedPacks = (Finder.FindOrThrow<OwnedPacksProvider>().Model.TotalOpenableCount) - (uint)rewardValue.Value;
                animator.SetInteger(packCounterAnimParamName, rewardValue.Value);
                animator.SetBool(packRewardAnimParamName, true);
                packsCount.text = ownedPacks.ToString();
            }
            else
            {
                packReward.SetActive(false);
            }
        }

        public void decrementIntParam(string paramName)
        {
            int number = animator.GetInteger(paramName);
            --number;
            // Clamped, so extra calls leave the parameter at 0 while the displayed count still
            // rises.
            if (number < 0)
                number = 0;
            animator.SetInteger(paramName, number);
        }
    }
}
