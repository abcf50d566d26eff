namespace solnerex.core.platform.websocket
{
	/// <summary>
	/// A message of the platform socket; its runtime type picks the handlers it goes to.
	/// </summary>
	public abstract class TypedMessage
	{
	}
}
