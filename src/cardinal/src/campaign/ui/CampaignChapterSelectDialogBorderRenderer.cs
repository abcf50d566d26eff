/*
 * Sets the animator's ChapterCurrent flag from whether the model's scenario is highlighted in the
 * menu, each time dirtyUpdate runs.
 */
using cardinal.src.campaign.data;
using solnerex.core;

namespace cardinal.src.campaign.ui
{
    class CampaignChapterSelectDialogBorderRenderer : CampaignChapterSelectDialogImageRenderer
    {
        public CampaignChapterSelectDialogBorderRenderer() { }

        protected override void dirtyUpdate()
        {
            animator.SetBool("ChapterCurrent", model.HighlightedInMenu);
        }
    }
}
