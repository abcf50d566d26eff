/*
 * InputManager dispatches this on itself once a tracked button is released.
 */
namespace solnerex.core.input
{
	public class PressEndedEvent : PressEvent
	{
		public PressEndedEvent(Press press) : base(press)
		{
		}
	}
}
