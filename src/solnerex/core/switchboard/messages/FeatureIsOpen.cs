/*
 * Network message naming one opened feature and a platform string.
 */
using JsonFx.Json;
using core.data.JSON;

namespace solnerex.core.switchboard.messages
{
	[SolnerexJsonMessageAttribute(includeOrigin: false)]
	public class FeatureIsOpen : NetworkMessageEvent
	{
		[JsonName("feature")]
		public Feature Feature;
		
		[JsonName("platform")]
		public string Platform;
	}
}
