/*
 * Supplies the tooltip text for a chapter item. On each dirty update it builds a key from the
 * scenario ID and a completion state, then passes that key to L.LT. The bounds come from a
 * MonoBounds on the same object, and the explicit interface members hand this component's state to
 * the tooltip system.
 */
using UnityEngine;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.localization;
using solnerex.core.progression;
using solnerex.core.ui.ugui.tooltips;
using cardinal.campaign.data;

namespace cardinal.src.campaign.chapterSelect
{
    public class MissionTooltip : VersionedSubscriber<ScenarioComponent>, ITooltipSource, IGameObject
    {
        MonoBounds bounds;

        ulong cachedModel;
        
        string tooltip = string.Empty;

        MonoBounds ITooltipSource.Bounds { get { return bounds; } }

        void Awake()
        {
            GameObjectUtil.GetComponentOrThrow(this, out bounds);
        }
        
        object ITooltipSource.Data { get { return tooltip; } }

        /// <summary>
        /// Returns the subscriber's own version counter, not the model's.
        /// </summary>
        public ulong Version { get { return version; } }

        protected override void dirtyUpdate()
        {
            cachedModel = model.Version;

            string completion;
            // Completed scenarios always use the plain Completed key. Others use Available or
            // Unavailable, plus -NoDeck once their reward deck is granted, giving keys such as
            // ScenarioID-Available-NoDeck.
            if (model.Completed)
            {
                completion = "Completed";
            }
            else
            {
                if (model.Available)
                {
                    completion = "Available";
                }
                else
                {
                    completion = "Unavailable";
                }

                // The scenario must carry a CampaignDeckReward component, because it is read for
                // every uncompleted scenario.
                if(model.GetOne<CampaignDeckReward>().DeckAlreadyGranted)
                {
                    completion += "-NoDeck";
                }
            }

            var newTooltip = L.LT(string.Format("{0}-{1}", model.ScenarioID, completion));
            if (tooltip != newTooltip)
            {
                tooltip = newTooltip;
            }
        }

        bool ITooltipSource.isActiveAndEnabled { get { return base.isActiveAndEnabled; } }

        GameObject IGameObject.gameObject { get { return gameObject; } }

        Transform IGameObject.transform { get { return transform; } }
        
    }
}
