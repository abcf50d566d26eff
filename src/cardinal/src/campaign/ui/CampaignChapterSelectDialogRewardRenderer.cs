/*
 * Sets the RewardOn animator flag for rewards scenes that are not available, the case the lock
 * renderer leaves out.
 */
using cardinal.src.campaign.data;
using solnerex.core;

namespace cardinal.src.campaign.ui
{
    class CampaignChapterSelectDialogRewardRenderer : CampaignChapterSelectDialogImageRenderer
    {
        public CampaignChapterSelectDialogRewardRenderer() { }

        protected override void dirtyUpdate()
        {
            animator.SetBool("RewardOn", model.isReward && !model.Available);
        }
    }
}
