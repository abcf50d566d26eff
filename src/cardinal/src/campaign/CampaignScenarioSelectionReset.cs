/*
 * Clears the campaign provider's selected scenario when this component's object wakes.
 */
using cardinal.src.campaign.data;
using solnerex.core;
using UnityEngine;

namespace cardinal.src.campaign
{
    internal class CampaignScenarioSelectionReset : MonoBehaviour
    {
        private void Awake()
        {
            Finder.FindOrThrow<CampaignProvider>().Selected = null;
        }
    }
}
