/*
 * Subscriber to lane rule intro data that drives two providers, one for each lane. Both providers
 * start hidden. On each model change, every side that has lane data is shown and given that data.
 */
using core.src.attributes;
using core_u5bundles.Scripts.assetManagement.assetBundles;
using cardinal.src.assetBundles;
using cardinal.src.match.intro.data;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.match.attributes;
using solnerex.core.match.data;
using solnerex.core.match.events;
using solnerex.core.ui.viewControllers;
using hydra.data;
using hydra.enums;
using UnityEngine;

namespace cardinal.src.match.intro
{
    public class LaneRulesDialogProvider : Subscriber<LaneRuleIntroData>
    {
        [SerializeField] private SubscriptionProvider leftProvider; 
        [SerializeField] private SubscriptionProvider rightProvider;
    

        /// <summary>
        /// Hiding both sides at start means a side appears only once a model supplies data for it.
        /// </summary>
        protected override void start()
        {
            leftProvider.gameObject.SetActive(false);
            rightProvider.gameObject.SetActive(false);
        }

        protected override void modelChanged()
        {
            // A side whose data is null is left as it was. A provider shown by an earlier model
            // change therefore stays visible with its earlier data.
            if (model.LeftLaneData != null)
            {
                leftProvider.gameObject.SetActive(true);
                leftProvider.Data =  model.LeftLaneData;
            }

            if (model.RightLaneData != null)
            {
                rightProvider.gameObject.SetActive(true);
                rightProvider.Data = model.RightLaneData;
            }
        }
    }
}
