/// <summary>
/// An event dispatched on an object to the listeners added there for its type or a base type.
/// </summary>
public class SOLNEREXEvent
{
}
