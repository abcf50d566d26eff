/// <summary>
/// One of the two axes of the screen.
/// </summary>
public enum AxisXY {
	X,
	Y
}
