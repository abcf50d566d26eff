/*
 * Copies the scenario's post-completion description into the tooltip source on the same object
 * each time dirtyUpdate runs. The model's version includes that attribute's version, so the
 * tooltip follows changes to the text.
 */
using cardinal.preferences;
using cardinal.src.campaign.data;
using core;
using solnerex.core;
using solnerex.core.settings.serverSettings;
using solnerex.core.ui.ugui.tooltips;
using hydra.campaign;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.campaign.ui
{
    
    [RequireComponent(typeof(StringTooltipSource))]
    public class CampaignPreGameRewardsTooltip : VersionedSubscriber<CampaignScenarioDisplayComponent>
    {

        public CampaignPreGameRewardsTooltip() { }

        protected override void dirtyUpdate()
        {
            StringTooltipSource tooltip = GetComponent<StringTooltipSource>();
            tooltip.TooltipString = model.PostCompletionDescription;
        }
    }
}
