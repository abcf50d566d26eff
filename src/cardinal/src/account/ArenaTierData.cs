/*
 * Exposes the account's PvE and PvP arena tiers, mapping an adventure mode to the matching tier
 * and substituting PitDog whenever a tier attribute has no value. The component version folds in
 * both attribute versions, so a change to either tier changes it.
 */
using cardinal.adventure;
using cardinal.src.account;
using solnerex.core.attributes;
using solnerex.core.data.composition;
using hydra.attributes;
using hydra.enums;

namespace cardinal.src.account {
	class ArenaTierData : VersionedDataComponent {

		public ArenaTierData(ReadOnlyAttributes attributes) {
			pveRank = attributes.GetAttribute<ArenaTiers?>(HydraAttributes.AdventurePvETier);
			pvpRank = attributes.GetAttribute<ArenaTiers?>(HydraAttributes.AdventurePvPTier);
		}

		/// <summary>
		/// Only Quest reads the PvE tier; Conquest, Chaos and any other mode fall through to the
		/// PvP tier.
		/// </summary>
		public ArenaTiers GetTier(AdventureModes mode) {
			ArenaTiers? tier;
			switch (mode) {
				case AdventureModes.Quest:
					tier = pveRank.Value;
					break;
				case AdventureModes.Conquest:
				case AdventureModes.Chaos:
				default:
					tier = pvpRank.Value;
					break;
			}
			// A missing tier reads as PitDog, e.g. PvP with no value yields PitDog rather than
			// null.
			return tier.HasValue ? tier.Value : ArenaTiers.PitDog;
		}

		public ArenaTiers PvPRank { get { return pvpRank.Value.HasValue ? pvpRank.Value.Value : ArenaTiers.PitDog; } }
		public ArenaTiers PvERank { get { return pveRank.Value.HasValue ? pveRank.Value.Value : ArenaTiers.PitDog; } }

		private readonly ReadOnlyAttribute<ArenaTiers?> pveRank;
		private readonly ReadOnlyAttribute<ArenaTiers?> pvpRank;

		public override ulong Version {
			get {
				return base.Version + pveRank.Version + pvpRank.Version;
			}
		}
	}
}
