/*
 * Story states; the values follow declaration order, starting at Locked (0).
 */
namespace cardinal.src.stories.messages
{
	public enum State
	{
		Locked,
		Unlocked,
		Completed,
		New,
		Current
	}
}
