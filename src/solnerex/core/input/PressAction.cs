/*
 * Immutable pair of a press and a boolean Down flag.
 */
namespace solnerex.core.input
{
	public struct PressAction
	{
		public readonly bool Down;
		public readonly Press Press;
		public PressAction(Press press, bool down)
		{
			this.Press = press;
			this.Down = down;
		}
	}
}
