/// <summary>
/// An event that, after its target, goes on to the target's transform and then each parent
/// transform in turn, until a listener stops it.
/// </summary>
public class BubbleEvent : SOLNEREXEvent
{
	public bool Bubbling { get; private set; }

	public BubbleEvent()
	{
		Bubbling = true;
	}

	public void StopBubbling()
	{
		Bubbling = false;
	}
}
