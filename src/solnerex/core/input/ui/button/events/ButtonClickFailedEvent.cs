/*
 * Dispatched by FourStateButton when Click runs while the button is disabled.
 */
namespace solnerex.core.input.ui.button.events
{
	public class ButtonClickFailedEvent : ButtonPressEvent
	{
		public ButtonClickFailedEvent(Press press) : base(press)
		{
		}
	}
}
