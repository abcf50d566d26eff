using core.data.JSON;
using JsonFx.Json;

namespace cardinal.login.messages.incoming
{
	///<summary> Incoming from Beam when account loading fails or times out, for Hydra suite.</summary>
	[SolnerexJsonMessage(false)]
	public class BeamError : NetworkMessageEvent
	{
		///<summary> Status code of the request to Beam </summary>
		[JsonName("httpStatus")]
		public int HttpStatus;

		///<summary> Corroborating message sent to us by Beam </summary>
		[JsonName("msg")]
		public string Msg;
	}
}
