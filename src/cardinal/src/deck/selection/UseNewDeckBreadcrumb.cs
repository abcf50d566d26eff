/*
 * Toggles a child object that serves as the PlayNewDeck breadcrumb on the deck-select screen. The
 * child starts hidden in Awake. dirtyUpdate re-evaluates it against the deck, the mode data and a
 * breadcrumb quest model created in start.
 */
using cardinal.src.dailyGoals.models;
using solnerex.core.data.composition;

using UnityEngine;

namespace cardinal.src.deck.selection
{
    public class UseNewDeckBreadcrumb : VersionedSubscriber<CampaignDeckData>
    {
        private const string BREADCRUMB = "PlayNewDeck";

        [SerializeField]
        private GameObject child;

        private BreadcrumbModel breadModel;

        public UseNewDeckBreadcrumb()
        {
        }

        private void Awake()
        {
            child.SetActive(false);
        }

        protected override void start()
        {
            base.start();
            breadModel = new BreadcrumbModel(BREADCRUMB);
        }

        protected override void dirtyUpdate()
        {
            ModeData mode = model.Composition.TryGetOne<ModeData>();
            SelectedVersusMode versus;
            data.TryGetOne(out versus);
            // The breadcrumb needs Play mode, a versus mode (not Practice), a non-campaign deck
            // with no original definition, and an active breadcrumb quest.
            child.SetActive(mode != null && mode.Mode == DeckSelectMode.Play && versus != null && versus.Mode != DeckSelectModel.Modes.Practice && !model.IsCampaign && model.OrigDeckDefinition == null && breadModel.Quest != null);
        }

        protected override ulong version
        {
            get
            {
                // Adding the breadcrumb model's version makes a change to its quest trigger
                // dirtyUpdate. The term is zero until start creates the model, so early reads
                // reflect only the base version.
                return base.version + (breadModel != null ? breadModel.Version : 0);
            }
        }
    }
}
