/// <summary>
/// The button states of a toggle button, for each of its two sides.
/// </summary>
public enum ToggleButtonStates
{
	SelectedUp,
	SelectedOver,
	SelectedDown,
	SelectedDisabled,
	UnselectedUp,
	UnselectedOver,
	UnselectedDown,
	UnselectedDisabled
}
