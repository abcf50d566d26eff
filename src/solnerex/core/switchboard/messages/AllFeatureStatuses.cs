/*
 * Network message carrying a service name and lists of its open and closed feature names.
 */
using System.Collections.Generic;

using JsonFx.Json;
using core.data.JSON;

namespace solnerex.core.switchboard.messages
{
	[SolnerexJsonMessageAttribute(includeOrigin: false)]
	public class AllFeatureStatuses : NetworkMessageEvent
	{
		[JsonName("service")]
		public string Service;
		
		[JsonName("open")]
		public List<string> Open;
		
		[JsonName("closed")]
		public List<string> Closed;
	}
}
