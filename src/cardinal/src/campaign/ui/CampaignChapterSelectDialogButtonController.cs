/*
 * Makes the Button on the same object interactable only while the model's scenario is available.
 * It fetches the Button and re-reads availability each time dirtyUpdate runs.
 */
using cardinal.src.campaign.data;
using hydra.campaign;
using solnerex.core;
using solnerex.core.progression;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.campaign.ui
{
    class CampaignChapterSelectDialogButtonController : VersionedSubscriber<CampaignScenarioDisplayComponent>
    {
        public CampaignChapterSelectDialogButtonController() { }

        protected override void dirtyUpdate()
        {
            Button button = GetComponent<Button>();
            button.interactable = model.Available;
        }
    }
}
