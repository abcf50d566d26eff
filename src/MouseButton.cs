/// <summary>
/// The mouse buttons, numbered as the engine's Input numbers them.
/// </summary>
public enum MouseButton
{
	LEFT = 0,
	RIGHT = 1,
	MIDDLE = 2
}
