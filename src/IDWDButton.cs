/// <summary>
/// A button of the game's own widget set: shows a text, can be disabled, and dispatches
/// ButtonClicked, DisabledButtonClicked and ButtonStateChanged on itself.
/// </summary>
public interface IDWDButton : IDWDElement, IHideable
{
	string Text { get; set; }

	bool ButtonEnabled { get; set; }

	ButtonStates State { get; }

	void Click();
}
