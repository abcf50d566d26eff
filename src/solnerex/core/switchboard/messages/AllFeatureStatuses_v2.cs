/*
 * Network message carrying a service name and open and closed lists of Feature records, each with
 * a name, a down message and a treatment, all mapped from JSON.
 */
using System.Collections.Generic;

using JsonFx.Json;
using core.data.JSON;

namespace solnerex.core.switchboard.messages
{
	[SolnerexJsonMessageAttribute(includeOrigin: false)]
	public class AllFeatureStatuses_v2 : NetworkMessageEvent
	{
		[JsonName("service")]
		public string Service;
		
		[JsonName("open")]
		public List<Feature> Open;
		
		[JsonName("closed")]
		public List<Feature> Closed;
	}

	public class Feature
	{
		[JsonName("featureName")]
		public string FeatureName;

		[JsonName("downMsg")]
		public string DownMsg;	

		[JsonName("treatment")]
		public string Treatment;
	}
}
