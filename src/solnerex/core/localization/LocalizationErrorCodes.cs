using solnerex.core.localization.service;

namespace solnerex.core.localization
{
	/// <summary>
	/// 27XXYY, Framework 27, Localization XX, Error|Warning|Diagnostic YY
	/// </summary>
	public static class LocalizationErrorCodes
	{
		/// <summary>
		/// Starts with 27, the framework localization prefix given in the summary.
		/// </summary>
		public const int LOCALE_NOT_SUPPORTED_BY_SERVER = 2700200;
	}
}
