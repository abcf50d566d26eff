/*
 * Network message type that declares no fields of its own.
 */
namespace solnerex.core.switchboard.messages
{
	public class GetFeatureStatuses_v2 : NetworkMessageEvent
	{
	}
}
