using System;
using System.Globalization;

/// <summary>
/// The locales the program knows and the one it currently shows text in.
/// </summary>
public static class TextLocalization
{
	public enum Locale
	{
		en_US,
		English = en_US,
		fr_FR,
		de_DE,
		pt_BR,
		tr_TR,
		ja_JP,
		ko_KR,
		vi_VI,
		zh_CN,
		zh_TW,
		es_419
	}

	public static Locale CurrentLocale { get; set; }

	/// <summary>
	/// The locale of the machine's culture, or English when the program has no such locale.
	/// </summary>
	public static Locale SystemLocale
	{
		get
		{
			Locale locale;
			if (Enum.TryParse(CultureInfo.CurrentCulture.Name.Replace('-', '_'), out locale))
				return locale;
			return Locale.English;
		}
	}

	public static CultureInfo CurrentCultureInfo
	{
		get { return ToCultureInfo(CurrentLocale); }
	}

	public static CultureInfo ToCultureInfo(Locale locale)
	{
		return new CultureInfo(ToIETF(locale));
	}

	/// <summary>
	/// The IETF language tag of a locale, e.g. "en-US" for en_US.
	/// </summary>
	public static string ToIETF(Locale locale)
	{
		return locale.ToString().Replace('_', '-');
	}
}
