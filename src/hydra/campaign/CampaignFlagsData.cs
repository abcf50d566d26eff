/*
 * Exposes the campaign flags attribute array through the AttributeAsSet base class.
 */
using solnerex.core.attributes;
using hydra.enums;

namespace hydra.campaign
{
	public class CampaignFlagsData : AttributeAsSet<CampaignFlags>
	{
		public CampaignFlagsData(IAttribute<CampaignFlags[]> campaignFlags) :
			base(campaignFlags)
		{	
		}
	}
}
