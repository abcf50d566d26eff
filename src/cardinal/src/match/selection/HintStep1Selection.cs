/*
 * Shows a hint indicator on the entity picked as the first step of a targeted selection.
 * UpdateSelection stores that entity's ID from the current offer. Each updateCards pass then looks
 * the ID up in the match data and asks the hint repository for the matching prefab. It rebuilds
 * the child instance only when that prefab changes, then places it using the entity's visibility
 * config. The hint is hidden while a card is being dragged.
 */
using cardinal.match.selection;
using solnerex.core;
using solnerex.core.match;
using solnerex.core.rendererManagement;
using solnerex.core.rendererManagement.configData;
using System.Collections.Generic;

namespace cardinal.src.match.selection {
    public class HintStep1Selection : RenderRequester {
        private CardHintIndicator instance;
        private CardHintIndicator prefab;
        private HydraMatchData sequenceModel;
        private EntityComponent entity;
        private HydraSelectionControl selection;
        private HintRepository repository;

        private EntityID entityID;

        private readonly int layer = 6;

        protected override void start() {
            base.start();
            sequenceModel = HydraMatchData.Find();
            selection = Finder.FindOrThrow<HydraSelectionControl>();
            repository = GetComponent<HintRepository>();
        }

        public void UpdateSelection(OfferLogic offer) {
            // Offers that are not SelectionWithTargets clear the ID, which removes the hint on the
            // next render pass.
            entityID = (offer as SelectionWithTargets)?.Step1Selection;
        }

        private void updateEntity() {
            if (entityID == null || selection.DragMode == ClickAndDragAnimator.DragMode.Card) {
                entity = null;
            } else {
                // TryGetValue leaves entity null when the ID is not found, so a stale ID hides the
                // hint too.
                sequenceModel.Entities.All.TryGetValue(entityID, out entity);
            }
        }

        public override int Layer {
            get { return layer; }
        }

        /// <summary>
        /// The ref parameter lets the caller's field be cleared as well, so later null checks see
        /// that no instance exists.
        /// </summary>
        private static void destroyInstance(ref CardHintIndicator instance) {
            if (instance != null) {
                Destroy(instance.gameObject);
                instance = null;
            }
        }

        protected override void updateCards(IDictionary<solnerex.core.data.composition.DataComposition, VisibilityConfiguration> cards) {
            updateEntity();
            if (entity == null) {
                prefab = null;
                destroyInstance(ref instance);
            } else {
                VisibilityConfiguration config = getConfig(cards, entity);
                CardHintIndicator updatedInstance = repository.GetPreviousSelectionHint(entity, config);
                // Comparing prefabs avoids destroying and re-creating the indicator on every pass
                // while the same hint applies.
                if (this.prefab != updatedInstance) {
                    this.prefab = updatedInstance;
                    destroyInstance(ref instance);
                    instance = GameObjectUtil.Instantiate(this.prefab, transform);
                }

                if (instance != null) {
                    config.Transform.ApplyToTransform(instance.transform);
                }
            }
        }
    }
}
