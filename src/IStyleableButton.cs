/// <summary>
/// A button whose label style can be overridden for each of its states.
/// </summary>
public interface IStyleableButton : IDWDButton
{
	string UpStyleOverride { get; set; }

	string OverStyleOverride { get; set; }

	string DownStyleOverride { get; set; }

	string DisabledStyleOverride { get; set; }
}
