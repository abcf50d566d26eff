using System;
using hydra.campaign.messages.incoming;
using UnityEngine;

namespace cardinal.src.match.matchEnd
{
    [RequireComponent(typeof(Animator))]
    internal class MatchEndPvPRewardProgressAnimator : MonoBehaviour
    {
        [SerializeField]
        private GameObject book;
        [SerializeField]
        private GameObject bag;

        public void ShowProgress(PvPRewardProgress model)
        {
            var progress = model.Progress;
            if (progress < 1 || progress > 3)
            {
                Debug.LogError("Unexpected value from server! Animator is expecting a value between 1 and 3");
            }

            switch (model.RewardAsset)
            {
                case PvPRewardProgress.Assets.Book:
                    book.SetActive(true);
                    bag.SetActive(false);
                    break;
                case PvPRewardProgress.Assets.BookAndBag:
                    book.SetActive(true);
                    bag.SetActive(true);
                    break;
                default:
                    book.SetActive(false);
                    bag.SetActive(false);
                    break;
            }
            
            //We know we won, otherwise assets would have been none.
            var animator = GetComponent<Animator>();
            animator.SetBool("WinEarned", true);
            animator.SetInteger("VictoryCount", progress - 1);
            animator.SetTrigger("Start");   
        }

        public bool Finished { get; private set; }

        public void AnimationExitFinished()
        {
            Finished = true;
        }
    }
}
