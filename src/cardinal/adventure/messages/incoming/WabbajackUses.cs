/*
 * Carries an incoming message whose JSON field uses is read into Uses.
 */
using JsonFx.Json;
using core.data.JSON;
using solnerex;

namespace cardinal.adventure.messages.incoming
{
	[SolnerexJsonMessage]
	public class WabbajackUses : NetworkMessageEvent
	{
		[JsonName("uses")]
		public int Uses;
	}
}
