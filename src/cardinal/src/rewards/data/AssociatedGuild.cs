/*
 * Holds a guild name as a data component attached to reward content.
 */
using solnerex.core.data.composition;

namespace cardinal.src.rewards.data
{
	public class AssociatedGuild : DataComponent
	{
		public readonly string Value;

		public AssociatedGuild(string value)
		{
			Value = value;
		}
	}
}
