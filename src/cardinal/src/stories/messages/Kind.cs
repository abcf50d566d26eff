/*
 * Two story message kinds, Landing and Map, with Landing as 0.
 */
namespace cardinal.src.stories.messages
{
	public enum Kind
	{
		Landing,
		Map
	}
}
