/*
 * Parses a match's string-keyed options into read-only settings once, in the constructor. Each
 * setting has its own parser: booleans fall back to false, the scenario is looked up by its ID,
 * and the gameHandler option chooses both the background audio and any arena mode. Keys made of a
 * prefix plus an account GUID fill two rank dictionaries. The instance keeps these dictionaries,
 * so GetRank can later pass a player's legend place and rank progress to the RankProvider.
 */
using cardinal.adventure;
using cardinal.matchMaking;
using cardinal.src.account;
using cardinal.src.ranked;
using solnerex.core;
using solnerex.core.account;
using solnerex.core.progression;
using cardinal.src.match;
using System.Collections.Generic;

namespace hydra.match {
    public class GameOptions {
        public readonly ScenarioComponent Scenario;
        public readonly bool IsBoss;
        public readonly BackgroundAudioType Type;
        public readonly bool IsBonusMatch;
        public readonly bool IsRanked;
        public readonly bool PlayerHasNoMulligan;
        public readonly AdventureModes? ArenaMode;

        const string LEGEND_PREFIX = "cachedLegendRank";
        const string CONSTELLATION_PREFIX = "rank";

        /// <summary>
        /// parseRanks is an instance method that fills rankProgress and legendRanks; their field
        /// initializers run before this body, so the dictionaries exist when it is called here.
        /// </summary>
        public GameOptions(IDictionary<string, string> options) {
            Scenario = parseScenario(options);
            IsBoss = parseBool(options, "isBoss", false);
            IsBonusMatch = parseBool(options, "isBonusMatch", false);
            PlayerHasNoMulligan = parseBool(options, "playerHasNoMulligan", false);
            Type = parseType(options);
            ArenaMode = parseArenaMode(options);
            IsRanked = parseRanks(options);
        }

        /// <summary>
        /// A missing key, or text that bool.TryParse rejects, gives the default. The parse ignores
        /// case and surrounding spaces, so "TRUE" is true, while "yes" or "1" fall back.
        /// </summary>
        static bool parseBool(IDictionary<string, string> options, string key, bool defaultValue) {
            bool result;
            string value;

            if (!options.TryGetValue(key, out value) || !bool.TryParse(value, out result)) {
                result = defaultValue;
            }

            return result;
        }

        /// <summary>
        /// With no ScenarioID key the result is null; otherwise the ID is looked up in the All
        /// collection of the Scenarios found through Finder.
        /// </summary>
        static ScenarioComponent parseScenario(IDictionary<string, string> options) {
            ScenarioComponent result;
            string id;

            if (options.TryGetValue("ScenarioID", out id)) {
                result = Finder.FindOrThrow<Scenarios>().All[new ScenarioID(id)];
            } else {
                result = null;
            }

            return result;
        }

        /// <summary>
        /// String switches compare exactly and are case-sensitive, so only "HydraCampaign" yields
        /// Story; any other handler, or no handler key, yields Default.
        /// </summary>
        static BackgroundAudioType parseType(IDictionary<string, string> options) {
            BackgroundAudioType type;

            string matchType;

            if (options.TryGetValue("gameHandler", out matchType)) {
                switch (matchType) {
                    case "HydraCampaign":
                        type = BackgroundAudioType.Story;
                        break;
                    default:
                        type = BackgroundAudioType.Default;
                        break;
                }
            } else {
                type = BackgroundAudioType.Default;
            }

            return type;
        }

        /// <summary>
        /// Reads the same gameHandler key as parseType and returns a nullable mode, so a non-arena
        /// match gives null rather than an enum value.
        /// </summary>
        static AdventureModes? parseArenaMode(IDictionary<string, string> options) {
            string handler;

            // The arena handlers name the mode; any other handler, or none, is not an arena match.
            if (options.TryGetValue("gameHandler", out handler)) {
                switch (handler) {
                    case "HydraDraft":
                        return AdventureModes.Quest;
                    case "HydraConquest":
                        return AdventureModes.Conquest;
                    case "HydraChaosHandler":
                        return AdventureModes.Chaos;
                }
            }

            return null;
        }

        /// <summary>
        /// Strips the prefix and accepts the key only if the rest is a GUID; for example "rank"
        /// followed by a GUID gives that GUID as the AccountID. On any failure id stays null and
        /// the result is false.
        /// </summary>
        static bool tryParseAccountID(string key, string prefix, out AccountID id) {
            bool result = false;
            id = null;

            if (key.StartsWith(prefix)) {
                var guid = key.Replace(prefix, string.Empty);

                if (ConvertUtil.IsGuid(guid)) {
                    id = new AccountID(guid);
                    result = true;
                }
            }

            return result;
        }

        /// <summary>
        /// Keyed by account, filled only by parseRanks and read only by GetRank.
        /// </summary>
        readonly Dictionary<AccountID, uint> rankProgress = new Dictionary<AccountID, uint>();
        readonly Dictionary<AccountID, uint> legendRanks = new Dictionary<AccountID, uint>();

        bool parseRanks(IDictionary<string, string> options) {
            // "rank" + account GUID holds that player's rank progress, "cachedLegendRank" + GUID
            // their legend place; the match is ranked when any player has a rank.
            foreach (var pair in options) {
                AccountID id;
                uint value;

                // Values that are not unsigned integers, such as "-1" or "abc", are skipped before
                // the key is examined.
                if (uint.TryParse(pair.Value, out value)) {
                    if (tryParseAccountID(pair.Key, LEGEND_PREFIX, out id)) {
                        // The indexer assigns rather than adds, so a second entry for the same
                        // account overwrites the first and does not throw.
                        legendRanks[id] = value;
                    } else if (tryParseAccountID(pair.Key, CONSTELLATION_PREFIX, out id)) {
                        rankProgress[id] = value;
                    }
                }
            }

            // Only rank progress counts here; an account with just a legend entry leaves IsRanked
            // false.
            return rankProgress.Count > 0;
        }

        /// <summary>
        /// A player with no entry gets null for that part, so an unranked player still reaches
        /// CalculateRank, with two nulls.
        /// </summary>
        public IRank GetRank(AccountID player) {
            uint legend, progress;
            uint? legendRank = legendRanks.TryGetValue(player, out legend) ? legend : null;
            uint? rank = rankProgress.TryGetValue(player, out progress) ? progress : null;

            return Finder.FindOrThrow<RankProvider>().CalculateRank(legendRank, rank);
        }
    }
}
