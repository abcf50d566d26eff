/*
 * Base for button events that carry the press behind a click; Press may be null.
 */
namespace solnerex.core.input.ui.button.events
{
	public abstract class ButtonPressEvent : SOLNEREXEvent
	{
		public readonly Press Press;

		public ButtonPressEvent(Press press)
		{
			this.Press = press;
		}
	}
}
