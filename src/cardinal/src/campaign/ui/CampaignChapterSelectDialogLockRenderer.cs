/*
 * Sets the ChapterLock animator flag for scenarios that are neither available nor rewards scenes.
 * Unavailable rewards scenes get the RewardOn flag from the reward renderer instead.
 */
using cardinal.src.campaign.data;
using solnerex.core;

namespace cardinal.src.campaign.ui
{
    class CampaignChapterSelectDialogLockRenderer : CampaignChapterSelectDialogImageRenderer
    {
        public CampaignChapterSelectDialogLockRenderer() { }

        protected override void dirtyUpdate()
        {
            animator.SetBool("ChapterLock", !model.Available && !model.isReward);
        }
    }
}
