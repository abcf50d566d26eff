/*
 * On each update, sets the model's text to the display name of the grandparent of the campaign
 * provider's selected scenario. The provider needs a selected scenario with two ancestors when
 * this runs, or the member access on a null reference throws.
 */
using cardinal.src.campaign.data;
using solnerex.core;
using solnerex.core.attributes;
using solnerex.core.localization;
using hydra.attributes;

namespace cardinal.src.campaign.ui
{
    class CampaignChapterSelectDialogTitleLocalizer : VersionedSubscriber<DialogTitleData>
    {
        public CampaignChapterSelectDialogTitleLocalizer() { }

        protected override void dirtyUpdate()
        {
            CampaignProvider campaignProvider = Finder.FindOrThrow<CampaignProvider>();
            ReadOnlyAttributes parent = campaignProvider.Selected.Parent.Parent;
            model.Text.Set(parent.GetAttribute<LocalizableText>(HydraAttributes.Name).Value.DisplayText);
        }
    }
}
