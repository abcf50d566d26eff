/*
 * InputManager dispatches this on itself when a mouse button goes down.
 */
namespace solnerex.core.input
{
	public class PressStartedEvent : PressEvent
	{
		public PressStartedEvent(Press press) : base(press)
		{
		}
	}
}
