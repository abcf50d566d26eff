/*
 * Command that reinitializes localization for one locale. It clears the localization provider,
 * initializes the database with the Cardinal config, sets the current locale and clears the active
 * localizer. It then waits across frames until the database is initialized and installs it as the
 * localizer.
 */
using System.Collections;

using solnerex.core;
using solnerex.core.commands;
using solnerex.core.localization;

namespace cardinal
{
    public class InitLocalization: Command
    {
        private const TextLocalization.Locale DEFAULT_LOCALE = default(TextLocalization.Locale);
        private const string LOCALE_PATH_FORMAT = "{0}/{1}";

        private readonly TextLocalization.Locale locale;
        private readonly bool debugMode;

        public InitLocalization(TextLocalization.Locale locale, bool debugMode = false)
        {
            this.locale = locale;
            this.debugMode = debugMode;
        }

        protected override IEnumerator execute()
        {
            Finder.FindOrThrow<solnerex.core.localization.service.LocalizationProvider>().Clear();

            var db = Finder.FindOrThrow<LocalizationDB>();

            db.Init(new src.localization.CardinalLocalizationDatabaseConfig(), true);

            TextLocalization.CurrentLocale = locale;

            // debugMode switches off the database, which becomes the localizer once it has loaded.
            db.Disabled = debugMode;
            L.Localizer.Clear();

            // Yields one frame at a time, so the command does not finish until the database is
            // ready, and L.Localizer stays cleared until then.
            while (!db.Initialized)
                yield return null;

            L.Localizer = db;
        }
    }
}
