using solnerex.core.account;
using solnerex.core.data.composition;
using zen.attributes;
using solnerex.core.settings.serverSettings;
using hydra.attributes;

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
			// attribute and the guild points read from its GuildPointsMap. The composition is not stored here.
			DataComposition composition = new DataComposition( rval, new ServerSettingsData(rval.GetAttribute<System.Collections.Generic.Dictionary<int,int>>( ZenAttributes.AccountSettings )),
				new AccountGuildData( rval.GetAttribute( HydraAttributes.GuildPointsMap )));

			return rval;
		}
	}
}
