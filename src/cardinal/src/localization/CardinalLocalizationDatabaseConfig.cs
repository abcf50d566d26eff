/*
 * Localization database settings reporting schema version 3 and a null prebuilt path.
 */
using solnerex.core.localization;

namespace cardinal.src.localization
{
    public class CardinalLocalizationDatabaseConfig : IDatabaseConfig
    {
        int IDatabaseConfig.SchemaVersion { get { return 3; } }
        public string PrebuiltPath { get { return null; } }
    }
}
