/*
 * Loads a chapter preview texture for the model's scenario and shows or hides the Image on the
 * same object. The Image starts transparent. Each update loads the sprite path chosen from the
 * scenario's state, then tints the Image white if it is visible or clear if not.
 */
using cardinal.src.campaign.data;
using hydra.campaign;
using solnerex.core;
using solnerex.core.progression;
using UnityEngine;
using cardinal.src.assetBundles;
using UnityEngine.UI;

namespace cardinal.src.campaign.ui
{
    class CampaignChapterSelectDialogButtonImageRenderer : VersionedSubscriber<CampaignScenarioDisplayComponent>
    {
        [SerializeField]
        private AssetBundleTexture abt;    
        private Image image;
        public CampaignChapterSelectDialogButtonImageRenderer() { }

        public void Awake()
        {
            image = GetComponent<Image>();
            image.color = Color.clear; //Want this set to be invisible right off the bat
        }

        protected bool IsVisible()
        {  
            // Hidden only for a rewards scenario that is not yet completed; every other case is
            // visible.
            return !(model.isReward && !model.Completed);
        }

        protected string GetSprite()
        {
            string sprite = null;

            // In this case sprite stays null, so the path becomes "Campaign/" and is still passed
            // to LoadAsset.
            if(model.isReward && !model.Completed)
            {
                sprite = null;
            }
            else if(!model.Available)
            {
                sprite = "preview_disabled";
            }
            else
            {
                // The indices are zero-based and get one added each, so campaign 0, act 1 and
                // chapter 2 give "preview_1_2_3".
                sprite = "preview_" + (model.ChapterData.campaignIndex + 1) + "_" + (model.ChapterData.actIndex + 1) + "_" + (model.ChapterData.chapterIndex + 1);
            }

            string path = string.Format("Campaign/{0}", sprite);
            return path;
        }

        protected override void dirtyUpdate()
        {
            abt.LoadAsset(GetSprite());
            if (IsVisible())
                image.color = Color.white; //this should be visible now
            else
                image.color = Color.clear; //this shouldn't be visible, should just be transparent
        }        
    }
}
