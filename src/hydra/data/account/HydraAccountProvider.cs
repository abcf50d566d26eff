using solnerex.core.account;
using solnerex.core.data.composition;
using zen.attributes;
using solnerex.core.settings.serverSettings;
using hydra.attributes;
using cardinal.src.account;

namespace hydra.data.account
{
	/// <summary>
	/// Builds account components for the account system, both through the interface and statically.
	/// </summary>
	public class HydraAccountProvider : IAccountFactory
	{
		// INTERFACE IMPLEMENTATION

		AccountComponent IAccountFactory.Create( SerializableAccount account )
		{
			return Create( account );
		}

		// CLASS ACCESS

		public static AccountComponent Create( SerializableAccount account )
		{
			AccountComponent rval = new AccountComponent( account );
			// Pairs the component with server settings read from the account's AccountSettings
			// attribute, the guild points read from its GuildPointsMap and the account's views (guest
			// flag, avatar, title, feature locks, arena tiers, last decks, story choices). The
			// composition is not stored here.
			DataComposition composition = new DataComposition( rval, new ServerSettingsData(rval.GetAttribute<System.Collections.Generic.Dictionary<int,int>>( ZenAttributes.AccountSettings )),
				new AccountGuildData( rval.GetAttribute( HydraAttributes.GuildPointsMap )),
				new AccountGuestData( rval.Attributes ), new AccountAvatarData( rval.Attributes ), new AccountTitleData( rval.Attributes ),
				new FeatureLocks( rval.Attributes ), new ArenaTierData( rval.Attributes ), new LastUsedDeck( rval.Attributes ),
				new StoryChoicesData( rval.Attributes ), new CampaignChoiceOfferData( rval.Attributes ),
				new CardProgressionOfferData( rval.GetAttribute( HydraAttributes.CardProgressionOffers )));

			return rval;
		}
	}
}
