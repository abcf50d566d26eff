namespace solnerex.core.input.multitouch
{
	/// <summary>
	/// Dispatched on a Gesture when fewer than its number of fingers are down again.
	/// </summary>
	public class GestureEndedEvent : SOLNEREXEvent
	{
		public Gesture Gesture{get;private set;}

		public GestureEndedEvent(Gesture gesture)
		{
			this.Gesture = gesture;
		}
	}
}
