/*
 * Network message naming one closed feature, with a localizable reason and a platform string.
 */
using JsonFx.Json;
using core.data.JSON;

using solnerex.core.localization;

namespace solnerex.core.switchboard.messages
{
	[SolnerexJsonMessageAttribute(includeOrigin: false)]
	public class FeatureIsClosed : NetworkMessageEvent
	{
		[JsonName("feature")]
		public Feature Feature;
		
		[JsonName("reason")]
		public LocalizableText reason;
		
		[JsonName("platform")]
		public string Platform;
	}
}
