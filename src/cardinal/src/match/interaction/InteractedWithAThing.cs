using core.data.JSON;
using solnerex.core.account;
using solnerex.core.match;

using JsonFx.Json;

namespace cardinal.src.match.interaction
{
	/// <summary>
	/// Reports to the server that the given account interacted with an entity, e.g. marked a
	/// card for redraw; the flavor names the interaction.
	/// </summary>
	[SolnerexJsonMessage(false)]
	public class InteractedWithAThing
	{
		[JsonName("gameID")]
		public readonly GameID GameID;

		[JsonName("entityID")]
		public readonly EntityID EntityID;

		[JsonName("accountID")]
		public readonly AccountID AccountID;

		[JsonName("flavor")]
		public readonly string Flavor;

		public InteractedWithAThing(GameID gameID, EntityID entityID, AccountID accountID, string flavor)
		{
			GameID = gameID;
			EntityID = entityID;
			AccountID = accountID;
			Flavor = flavor;
		}
	}
}
