/*
 * Sets the ChapterPlay animator flag for available scenarios that are rewards or movie scenes.
 * Ordinary available chapters leave the flag false.
 */
using cardinal.src.campaign.data;
using solnerex.core;
using UnityEngine;

namespace cardinal.src.campaign.ui
{
    class CampaignChapterSelectDialogPlayIconRenderer : CampaignChapterSelectDialogImageRenderer
    {
        public CampaignChapterSelectDialogPlayIconRenderer() { }

        protected override void dirtyUpdate()
        {
            animator.SetBool("ChapterPlay", model.Available && (model.isReward || model.isMovie));
        }
    }
}
