/*
 * Switches localization to a locale. It clears the localization provider, initializes the
 * localization database if needed and waits for it, and sets the current locale. It then installs
 * the database as the localizer and runs the prebuilt "Login" localization load step by step. A
 * failed load is queued on the ErrorQueue as an error log; the command itself does not fail.
 */
using System.Collections;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.localization;
using solnerex.core.localization.service;
using solnerex.core.sqlite;
using cardinal.src.errorHandling;

namespace cardinal.src.localization
{
	public class InitLocalization : Command
	{
		private const TextLocalization.Locale DEFAULT_LOCALE = TextLocalization.Locale.English;
		
		private const string LOCALE_PATH_FORMAT = "{0}/{1}";
		
		private readonly bool debugMode;
		private readonly TextLocalization.Locale locale;
		
		public InitLocalization(TextLocalization.Locale locale, bool debugMode = false)
		{
			this.locale = locale;
			this.debugMode = debugMode;
		}
		
		protected override IEnumerator execute()
		{
			Finder.FindOrThrow<LocalizationProvider>().Clear();
			
			LocalizationDB localizationDB = Finder.FindOrThrow<LocalizationDB>();
			if (!localizationDB.Initialized)
			{
				localizationDB.Init(new CardinalLocalizationDatabaseConfig(), true);
				while (!localizationDB.Initialized)
				{
					yield return null;
				}
			}

			TextLocalization.CurrentLocale = locale;
			
			// In debug mode the database, which replaces the localizer below, is disabled.
			localizationDB.Disabled = debugMode;
			
			L.Localizer.Clear();
			L.Localizer = localizationDB;
			
			LoadPrebuiltLocalization prebuilt = new LoadPrebuiltLocalization("Login");
			// Yields each step of the prebuilt loader in turn, so the load runs inside this
			// command's coroutine before the status is checked.
			foreach (object step in prebuilt)
			{
				yield return step;
			}
			
			if (prebuilt.Status().Failed)
			{
				ErrorLog error = new ErrorLog(LocalizationErrorHandler.GetLogKey(prebuilt.Status()), prebuilt.Status());
				
				Finder.FindOrThrow<ErrorQueue>().Enqueue(error);
			}
		}
	}
}
