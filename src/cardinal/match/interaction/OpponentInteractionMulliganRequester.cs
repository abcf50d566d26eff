/*
 * Shows a redraw marker over each card the opponent marks during the mulligan, driven by the
 * "MarkedForRedraw" and "UnmarkedForRedraw" flavors that PlayerInteractionMulliganReporter writes.
 * Markers are kept in allMarks by entity. They are created on the first mark and only hidden on
 * unmark, so a later mark reuses the same object. While the mulligan is active, each updateCards
 * call moves every marker to its card. Once the mulligan ends, the markers and this component are
 * destroyed.
 */
using UnityEngine;
using solnerex.core.data.composition;
using solnerex.core.match;
using solnerex.core.rendererManagement.configData;
using System.Collections.Generic;
using cardinal.src.match.interaction;
using cardinal.match.selection;

namespace cardinal.match.interaction
{
    public class OpponentInteractionMulliganRequester : OpponentInteractionRequester
    {
        [SerializeField]
        private CardHintIndicator redrawPrefab;
        [SerializeField]
        private CardHintIndicator redrawLegendaryPrefab;

        /// <summary>
        /// Set in initializeWithData. Until then initialized stays false, so updateCards does
        /// nothing.
        /// </summary>
        private MulliganModel mulliganModel;
        private bool initialized;

        protected override void initializeWithData(HydraMatchData matchData)
        {
            mulliganModel = matchData.Mulligan;
            initialized = true;
        }

        protected override void updateCards(IDictionary<DataComposition, VisibilityConfiguration> cards)
        {
            if (initialized)
            {
                if (mulliganModel.Active)
                {
                    foreach(var pair in allMarks)
                    {
                        // The card's configured transform is applied to its marker, so markers
                        // follow the cards as the layout changes.
                        getConfig(cards, pair.Key.Composition).Transform.ApplyToTransform(pair.Value);
                    }
                }
                else
                {
                    foreach(var pair in allMarks)
                    {
                        Destroy(pair.Value.gameObject);
                    }
                    allMarks.Clear();

                    // Removing the component stops all further marker updates after the mulligan.
                    Destroy(this);
                }
            }
        }

        public override int Layer {get{return 2;}}

        Dictionary<EntityComponent, Transform> allMarks = new Dictionary<EntityComponent, Transform>();

        protected override void newInteractedSet(EntityComponent newInteracted, string newFlavor)
        {
            if (newFlavor == "MarkedForRedraw")
            {
                Transform newGameObject;
                if (!allMarks.TryGetValue(newInteracted, out newGameObject))
                {
                    // Cards of Epic rarity get redrawLegendaryPrefab and all others get
                    // redrawPrefab. The prefab is chosen only when the card is first marked.
                    bool useLegendary = newInteracted.GetOne<HydraRarityData>().Rarity == hydra.enums.Rarities.Epic;
                    newGameObject = GameObjectUtil.Instantiate(
                        useLegendary?redrawLegendaryPrefab:redrawPrefab, transform).transform;
                        
                    allMarks.Add(newInteracted, newGameObject);
                }
                else
                {
                    // A marker hidden by an earlier unmark is shown again instead of a second one
                    // being instantiated.
                    newGameObject.gameObject.SetActive(true);
                }
            }
            else if (newFlavor == "UnmarkedForRedraw")
            {
                Transform oldGameObject;
                // Unmarking a card that was never marked is ignored.
                if (allMarks.TryGetValue(newInteracted, out oldGameObject))
                {
                    oldGameObject.gameObject.SetActive(false);
                }
            }
        }
    }
}
