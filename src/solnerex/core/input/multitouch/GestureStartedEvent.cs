namespace solnerex.core.input.multitouch
{
	/// <summary>
	/// Dispatched on a Gesture when its number of fingers are down.
	/// </summary>
	public class GestureStartedEvent : SOLNEREXEvent
	{
	}
}
