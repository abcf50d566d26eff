using cardinal.account;
using core.data.JSON;
using JsonFx.Json;
using solnerex.core.matchmaking;
using solnerex.core.matchmaking.messages.outgoing;

namespace cardinal.matchMaking.messages.outgoing
{
	/// <summary>
	/// Asks the server to let the account watch the match the friend is playing. Handed to
	/// matchmaking like a match request; cancelled with CancelMatchRequest.
	/// </summary>
	[SolnerexJsonMessage(false)]
	public class ObserveGameForBEAMID : ICancellableWargRequest
	{
		[JsonName("beamID")]
		public readonly BEAMID BeamID;

		public ObserveGameForBEAMID(BEAMID beamID)
		{
			BeamID = beamID;
		}

		object ICancellableWargRequest.GetCancelMessage()
		{
			return new CancelMatchRequest();
		}
	}
}
