/*
 * Chooses a preview image name for a chapter from its display data and assigns it to the attached
 * ResourceSprite on each model change.
 */
using UnityEngine;
using solnerex.core.data.composition;
using hydra.campaign;
using cardinal.src.ui;

namespace cardinal.src.campaign.chapterSelect
{
    [RequireComponent(typeof(ResourceSprite))]
    public class MissionImage : Subscriber<CampaignScenarioDisplayComponent>
    {
        ResourceSprite image;

        void Awake()
        {
            GameObjectUtil.GetComponentOrThrow(this, out image);
        }

        protected override void modelChanged()
        {
            base.modelChanged();

            string iconName = null;

            // A reward scene that is not yet completed gets a null name; any other locked scene
            // gets the shared disabled preview.
            if (model.isReward && !model.Completed)
            {
                iconName = null; // no preview for reward scenes
            }
            else if (!model.Available)
            {
                iconName = "preview_disabled";
            }
            else
            {
                // The indices are zero-based, so campaign 0, act 1, chapter 2 yields
                // preview_1_2_3.
                iconName = string.Format("preview_{0}_{1}_{2}", (model.ChapterData.campaignIndex + 1), (model.ChapterData.actIndex + 1), (model.ChapterData.chapterIndex + 1));
            }

            image.AssetName = iconName;
        }
    }
}
