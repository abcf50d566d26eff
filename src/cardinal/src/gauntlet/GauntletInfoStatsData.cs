/*
 * Immutable header and info pair for one row of the gauntlet stats list; GauntletInfoStatsRenderer
 * passes both strings through L.Localize.
 */
using solnerex.core;
using solnerex.core.data.composition;

namespace cardinal.src.gauntlet
{
    public class GauntletInfoStatsData : DataComponent, IGauntletInfoData
    {
        public readonly string header = string.Empty;
        public readonly string info = string.Empty;

        public GauntletInfoStatsData(string header, string info)
        {
            this.header = header;
            this.info = info;
        }
    }
}
