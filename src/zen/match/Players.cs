/*
 * Numbers players 1 to 4 as 0 to 3, with NONE at -1.
 */
namespace zen.match
{
	public enum Players
	{
		NONE = -1,
		Player1 = 0,
		Player2,
		Player3,
		Player4,

	}
}
