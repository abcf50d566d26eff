/// <summary>
/// Raised on a Viewport when its scroll or size changes; the event type alone is the signal.
/// </summary>
public class ViewportChanged : SOLNEREXEvent
{
}
