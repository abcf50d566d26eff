/*
 * Base for the chapter-select renderers that drive an Animator. It caches the required Animator in
 * Awake, and each subclass sets one animator flag from the model in dirtyUpdate.
 */
using cardinal.src.campaign.data;
using hydra.campaign;
using solnerex.core;
using solnerex.core.progression;
using UnityEngine;
using cardinal.src.assetBundles;

namespace cardinal.src.campaign.ui
{
    [RequireComponent(typeof(Animator))]
    abstract class CampaignChapterSelectDialogImageRenderer : VersionedSubscriber<CampaignScenarioDisplayComponent>
    {

        protected Animator animator;
        protected CampaignChapterSelectDialogImageRenderer() { }
        public void Awake()
        {
            animator = GetComponent<Animator>();
        }
    }
}
