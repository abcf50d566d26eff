/// <summary>
/// Short entry point to the localized texts: looks keys up in the current localizer.
/// </summary>
public static class L
{
	static solnerex.core.localization.ILocalizer localizer = solnerex.core.localization.LocalizationTable.Shared;

	public static solnerex.core.localization.ILocalizer Localizer
	{
		get { return localizer; }
		set { localizer = value; }
	}

	/// <summary>
	/// The text for a key, formatted with the arguments. A disabled localizer or a missing key
	/// gives the key itself, so untranslated text shows where it comes from.
	/// </summary>
	public static string LT(string key, params object[] args)
	{
		string text;
		if (!TryLocalize(key, out text))
			return key;
		return args.Length == 0 ? text : string.Format(text, args);
	}

	public static bool TryLocalize(string key, out string text)
	{
		text = null;
		return key != null && !localizer.Disabled && localizer.TryLocalize(key, out text);
	}

	public static bool Has(string key)
	{
		string text;
		return TryLocalize(key, out text);
	}

	public static string Localize(string key)
	{
		return LT(key);
	}

	/// <summary>
	/// Localizes a token written as a key between '$' signs ("$KEY$"); any other text is
	/// returned as it is.
	/// </summary>
	public static string LocalizeIfNeeded(string token)
	{
		if (token != null && token.Length > 1 && token[0] == '$' && token[token.Length - 1] == '$')
			return LT(token.Trim('$'));
		return token;
	}
}
