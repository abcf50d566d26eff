/// <summary>
/// Serializable pair of a locale and a string value, editable in the inspector.
/// </summary>
[System.Serializable]
public class HackyPrebundleLabel {
	public TextLocalization.Locale Locale;
	public string Value;
}
