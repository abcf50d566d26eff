/*
 * Binds the account's campaign-choice-offer attribute as a component by passing it to the
 * AttributeComponent base constructor.
 */
using solnerex.core.attributes;
using hydra.attributes;
using hydra.campaign.messages.incoming;

namespace cardinal.src.account
{
    public class CampaignChoiceOfferData : AttributeComponent<CampaignChoiceMoment>
    {
        public CampaignChoiceOfferData(ReadOnlyAttributes attributes) : base(attributes.GetAttribute<CampaignChoiceMoment>(HydraAttributes.CampaignChoiceOffers))
        {
        }
    }
}
