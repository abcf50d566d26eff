using core.data.JSON;
using solnerex.core.account;
using solnerex.core.match;

using JsonFx.Json;

namespace cardinal.src.match.interaction
{
	/// <summary>
	/// The server passing on an interaction the other player reported (InteractedWithAThing):
	/// which entity, by whom, and the interaction's flavor.
	/// </summary>
	[SolnerexJsonEffect]
	public class InteractedWithAThingEffect : EffectMessage
	{
		[JsonName("entityID")]
		public EntityID EntityID;

		[JsonName("accountID")]
		public AccountID AccountID;

		[JsonName("flavor")]
		public string Flavor;
	}
}
