namespace solnerex.core.input
{
	/// <summary>
	/// Dispatched on the InputManager when a press changes.
	/// </summary>
	public abstract class PressEvent : SOLNEREXEvent
	{
		public Press Press{get;private set;}

		protected PressEvent(Press press)
		{
			this.Press = press;
		}
	}
}
