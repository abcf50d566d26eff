/*
 * Sets the animator's ChapterPastOn flag for scenarios that are available and not highlighted in
 * the menu.
 */
using cardinal.src.campaign.data;
using solnerex.core;
using UnityEngine;

namespace cardinal.src.campaign.ui
{
    class CampaignChapterSelectDialogDesaturationRenderer : CampaignChapterSelectDialogImageRenderer
    {
        public CampaignChapterSelectDialogDesaturationRenderer() { }

        protected override void dirtyUpdate()
        {
            animator.SetBool("ChapterPastOn", model.Available && !model.HighlightedInMenu);
        }
    }
}
