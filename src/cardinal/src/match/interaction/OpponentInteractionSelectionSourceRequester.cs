using solnerex.core.rendererManagement;
using solnerex.core.rendererManagement.configData;
using System.Collections.Generic;
using UnityEngine;

using EntityComponent = solnerex.core.match.EntityComponent;
using InPlayData = hydra.match.data.InPlayData;
using DataComposition = solnerex.core.data.composition.DataComposition;

namespace cardinal.src.match.interaction
{
    /// <summary>
    /// The component that sets the XYZCardSelection transform that is used for the sphere indicator,
    /// using a transform gotten from OpponentInteractionRequester.
    /// Responsibile for creating the indicator and adding the sphere.
    /// </summary>
    public class OpponentInteractionSelectionSourceRequester : OpponentInteractionRequester
    {
        [SerializeField]
        private Transform indicatorPrefab;
        [SerializeField]
        private Transform supportIndicatorPrefab;

        private Transform indicator;
        private Transform supportIndicator;
        
        private EntityComponent selectionSource;
        private InPlayData selectionSourcePlayData;        
        private bool isSupport;
        
        private bool _sourceInPlay = false;
        /// <summary>
        /// The indicators are only toggled when the in-play state changes; a new source resets it
        /// to false first, so the next update can show the right indicator.
        /// </summary>
        private bool sourceInPlay
        {
            set
            {
                if (_sourceInPlay != value)
                {
                    _sourceInPlay = value;
                    // At most one indicator is active: the support indicator for sources in a
                    // support area, the regular one otherwise.
                    indicator.gameObject.SetActive(selectionSource != null && _sourceInPlay && !isSupport);
                    supportIndicator.gameObject.SetActive(selectionSource != null && _sourceInPlay && isSupport);
                }
            }
        }

        protected override void initializeWithData(HydraMatchData matchData)
        {
            // Indicators are created here, so selectionSourceSet and updateCards assume
            // initializeWithData has already run.
            indicator = GameObjectUtil.Instantiate(indicatorPrefab, transform);
            supportIndicator = GameObjectUtil.Instantiate(supportIndicatorPrefab, transform);

            indicator.gameObject.SetActive(false);
            supportIndicator.gameObject.SetActive(false);
        }

        protected override void selectionSourceSet(EntityComponent newSource)
        {
            if(newSource != selectionSource)
            {
                selectionSource = newSource;
                selectionSourcePlayData = selectionSource?.GetOne<InPlayData>();
                // A null source is never treated as support.
                isSupport = newSource != null && hydra.match.EntityUtil.IsSupportArea(newSource.Parent);
                sourceInPlay = false;
            }
        }

        protected override void newInteractedSet(EntityComponent newInteracted, string newFlavor)
        {
            //Not doing anything for now.  The allows us to have this option for later.
        }

        protected override void updateCards(IDictionary<DataComposition, VisibilityConfiguration> cards)
        {
            VisibilityConfiguration config;
            // Sources not among the updated cards leave the indicators where they were.
            if(null != selectionSource && cards.TryGetValue(selectionSource, out config))
            {
                sourceInPlay = selectionSourcePlayData.Value == true;

                //We don't pay attention to Visibility, because we assume that if the card is in play it is visible.

                config.Transform.ApplyToTransform(indicator);
                // Both indicators follow the card so that switching between them needs no extra
                // positioning.
                config.Transform.ApplyToTransform(supportIndicator);
            }
        }

        public override int Layer { get { return 10; } }
    }
}
