/*
 * Holds the account's active title as an achievement ID and resolves its display text, advanced
 * flag and rarity by looking that ID up in the achievement registry on each property read. The ID
 * comes from the account attributes, from a given achievement ID, or from a localized string
 * matched against achievement names. Each derived property falls back to a default (empty string,
 * false, null) when no title is set or the ID is not in the registry.
 */
using cardinal.data;
using solnerex.core.achievements;
using solnerex.core.attributes;
using solnerex.core.data.composition;
using solnerex.core.ids;
using solnerex.core.localization;
using hydra.attributes;
using hydra.enums;
using System.Linq;

namespace cardinal.src.account {
    public class AccountTitleData : VersionedDataComponent {
        /// <summary>
        /// Bound either to the account's live attribute or to a standalone attribute built by the
        /// ActiveTitle factory, depending on the constructor used.
        /// </summary>
        public readonly ReadOnlyAttribute<AchievementID> titleId;

        public AccountTitleData(ReadOnlyAttributes attributes) {
            titleId = attributes.GetAttribute<AchievementID>(HydraAttributes.ActiveTitle);
        }

        public AccountTitleData(AchievementID achievementId) {
            titleId = HydraAttributes.ActiveTitle.Factory(achievementId);
        }

        /// <summary>
        /// Finds the achievement whose name's localization ID equals the text's key; with several
        /// matches the first one in the registry's enumeration order wins.
        /// </summary>
        public AccountTitleData(LocalizedString text) {
            AchievementID achievementId = Achievements.Find().All.Values.Where(x => x.Name.ID.Equals(text.Key)).FirstOrDefault().AchievementID;
            titleId = HydraAttributes.ActiveTitle.Factory(achievementId);
        }

        public string LocalizedTitle {
            get { 
                string value = string.Empty;
                
                AchievementComponent achievementComponent;
                // Both a null title and an ID missing from the registry leave the result as the
                // empty string.
                if (titleId.Value != null && Achievements.Find().All.TryGetValue(titleId.Value, out achievementComponent)) {
                    var attributes = (ReadOnlyAttributes)achievementComponent;
                    // The achievement's associated title text is cast to string and passed through
                    // L.LT to get the displayed text.
                    value = L.LT((string)attributes.GetAttribute<LocalizableText>(HydraAttributes.AssociatedTitle).Value);
                }

                return value;
            }
        }

        public bool IsAdvanced {
            get {
                bool isAdvanced = false;
                
                AchievementComponent achievementComponent;
                if (titleId.Value != null && Achievements.Find().All.TryGetValue(titleId.Value, out achievementComponent)) {
                    var attributes = (ReadOnlyAttributes)achievementComponent;
                    bool? value = attributes.GetAttribute<bool?>(HydraAttributes.AdvancedTitle).Value;
                    // A null attribute value counts as not advanced, so only an explicit true
                    // returns true.
                    isAdvanced = value != null && (bool)value;
                }

                return isAdvanced;
            }
        }

        /// <summary>
        /// Null when no title is set, when the ID is not in the registry, or when the achievement
        /// has no rarity value.
        /// </summary>
        public Rarities? Rarity {
            get {
                Rarities? rarity = null;

                AchievementComponent achievementComponent;
                if (titleId.Value != null && Achievements.Find().All.TryGetValue(titleId.Value, out achievementComponent)) {
                    var attributes = (ReadOnlyAttributes)achievementComponent;
                    rarity = attributes.GetAttribute<Rarities?>(HydraAttributes.HydraRarity).Value;
                }

                return rarity;
            }
        }

        /// <summary>
        /// Summing the base version with the attribute version makes any change to the active title
        /// visible as a version change.
        /// </summary>
        public override ulong Version {
            get { return base.Version + titleId.Version; }
        }
    }
}
