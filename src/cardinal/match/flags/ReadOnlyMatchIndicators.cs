/*
 * Wraps a MatchIndicators object and exposes only IsSet, so holders of the wrapper can query flags
 * but not change them.
 */
using solnerex.core.data.composition;

namespace cardinal.match.flags
{
	public class ReadOnlyMatchIndicators
	{
		private readonly MatchIndicators source;

		public ReadOnlyMatchIndicators(MatchIndicators source)
		{
			this.source = source;
		}

		public bool IsSet(Flags<MatchIndicators>.Flag flag)
		{
			return source.IsSet(flag);
		}
	}
}
