/*
 * Reports whether a scenario's reward deck has already been granted. It scans every loaded deck
 * for one whose CampaignDeckData names the reward deck ID as its ShadowFor value, and finding one
 * means the deck was granted.
 */
using solnerex.core.attributes;
using solnerex.core.data.composition;
using solnerex.core.deck;
using solnerex.core.progression;

namespace cardinal.campaign.data
{
    public class CampaignDeckReward : DataComponent
    {
        private readonly ScenarioComponent scenario;
        private readonly ReadOnlyAttribute<DeckID> deckAttribute;
        private readonly Decks decks;

        public CampaignDeckReward(ScenarioComponent scenario, ReadOnlyAttribute<DeckID> deckAttribute, Decks decks)
        {
            this.scenario = scenario;
            this.deckAttribute = deckAttribute;
            this.decks = decks;
        }

        public bool DeckAlreadyGranted
        {
            get
            {
                // With no reward deck, or before the deck collection is initialized, the result is
                // false, so a deck list that is not ready never counts as granted.
                if (deckAttribute.Value == null || !decks.Initialized)
                {
                    return false;
                }
                
                bool canRewardDeck = true;
                // The deck can still be rewarded while no deck is a shadow of the reward deck; it
                // was granted once one is.
                foreach (var kvp in decks.All)
                {
                    var deckToCheck = kvp.Value;
                    // Reads the deck ID this deck shadows, compared directly against the reward
                    // deck ID.
                    var isDeckShadow = deckToCheck.GetOne<CampaignDeckData>().ShadowFor;

                    if (isDeckShadow == deckAttribute.Value)
                    {
                        canRewardDeck = false;
                        break;
                    }
                }

                // Inverted, so true means a matching shadow deck was found.
                return !canRewardDeck;
            }
        }
    }
}
