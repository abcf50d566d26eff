/*
 * Mouse buttons a press can come from: Left is 0, Right 1 and Middle 2.
 */
namespace solnerex.core.input
{
	public enum MouseButton
	{
		Left = 0,Right,Middle
	}
}
