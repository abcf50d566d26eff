/*
 * Dispatched by FourStateButton when Click runs while the button is enabled.
 */
namespace solnerex.core.input.ui.button.events
{
	public class ButtonClickedEvent : ButtonPressEvent
	{
		public ButtonClickedEvent(Press press) : base(press)
		{
		}
	}
}
