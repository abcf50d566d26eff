/*
 * Turns the account's unlock attributes into lock and unlock flags for arena modes, battle,
 * landing, quests, glossary, title and AI difficulty. Each flag is read live from its attribute,
 * and a null value always means locked or not unlocked. The component version sums every attribute
 * version, so a change to any unlock changes it.
 */
using solnerex.core.attributes;
using solnerex.core.data.composition;
using hydra.attributes;
using hydra.enums;

namespace cardinal.src.account {
	public class FeatureLocks : VersionedDataComponent {
		private readonly ReadOnlyAttribute<bool?> arenaSoloUnlocked;
		private readonly ReadOnlyAttribute<bool?> arenaVersusUnlocked;
		private readonly ReadOnlyAttribute<bool?> battleUnlocked;
		private readonly ReadOnlyAttribute<bool?> landingFullUnlocked;
		private readonly ReadOnlyAttribute<bool?> landingSceneUnlocked;
		private readonly ReadOnlyAttribute<bool?> questsUnlocked;
		private readonly ReadOnlyAttribute<bool?> glossaryUnlocked;
		/// <summary>
		/// Unlike the others this is a long?, and only whether it has a value matters to
		/// TitleUnlocked.
		/// </summary>
		private readonly ReadOnlyAttribute<long?> titleUnlocked;
		private readonly ReadOnlyAttribute<bool?> aiAdeptUnlock;
		private readonly ReadOnlyAttribute<bool?> aiExpertUnlock;

		public FeatureLocks(ReadOnlyAttributes account) {
			arenaSoloUnlocked = account.GetAttribute<bool?>(HydraAttributes.SoloArenaUnlock);
			arenaVersusUnlocked = account.GetAttribute<bool?>(HydraAttributes.VersusArenaUnlock);
			battleUnlocked = account.GetAttribute<bool?>(HydraAttributes.BattleUnlock);
			landingFullUnlocked = account.GetAttribute<bool?>(HydraAttributes.LandingFullUnlock);
			landingSceneUnlocked = account.GetAttribute<bool?>(HydraAttributes.LandingSceneUnlock);
			questsUnlocked = account.GetAttribute<bool?>(HydraAttributes.QuestUnlock);
			glossaryUnlocked = account.GetAttribute<bool?>(HydraAttributes.GlossaryUnlocked);
			titleUnlocked = account.GetAttribute<long?>(HydraAttributes.TitleUnlocked);
			aiAdeptUnlock = account.GetAttribute<bool?>(HydraAttributes.AIAdeptUnlock);
			aiExpertUnlock = account.GetAttribute<bool?>(HydraAttributes.AIExpertUnlock);
		}

		#region Feature Lock Wrappers
		public bool ArenaSoloLocked {
			// Both null and false count as locked; only an explicit true unlocks.
			get { return arenaSoloUnlocked.Value != true || arenaSoloUnlocked.Value == null; }
		}

		public bool ArenaVersusLocked {
			get { return arenaVersusUnlocked.Value != true || arenaVersusUnlocked.Value == null; }
		}

		public bool BattleLocked {
			get { return battleUnlocked.Value != true || battleUnlocked.Value == null; }
		}

		public bool LandingSceneLocked {
			// Locked only when neither the scene unlock nor the full unlock is true, e.g. full =
			// true with scene = null gives false, so full unlock also opens the scene.
			get { return (landingSceneUnlocked.Value != true || landingSceneUnlocked.Value == null) && (landingFullUnlocked.Value != true || landingFullUnlocked.Value == null); }
		}

		/// <summary>
		/// Depends only on the full unlock, so with scene = true and full = null the scene is open
		/// while access stays limited.
		/// </summary>
		public bool LandingAccessLimited {
			get { return landingFullUnlocked.Value != true || landingFullUnlocked.Value == null; }
		}

		public bool QuestsLocked {
			get { return questsUnlocked.Value != true || questsUnlocked.Value == null; }
		}

		/// <summary>
		/// True only for an explicit true; null reads as false.
		/// </summary>
		public bool AIAdeptUnlock {
			get {
				return aiAdeptUnlock.Value != null && (bool)aiAdeptUnlock.Value;
			}
		}

		public bool AIExpertUnlock {
			get {
				return aiExpertUnlock.Value != null && (bool)aiExpertUnlock.Value;
			}
		}

		/// <summary>
		/// The Expert unlock is checked first, so expert = true gives Hard even when adept is
		/// false; neither true gives Easy.
		/// </summary>
		public AIDifficulties MaxDifficultyUnlocked {
			get {
				return AIExpertUnlock ? AIDifficulties.Hard : AIAdeptUnlock ? AIDifficulties.Medium : AIDifficulties.Easy;
			}
		}

		public bool GlossaryUnlocked {
			get {
				return glossaryUnlocked.Value != null && glossaryUnlocked.Value.Value;
			}
		}

		/// <summary>
		/// Any non-null value counts as unlocked, including 0.
		/// </summary>
		public bool TitleUnlocked {
			get {
				return titleUnlocked.Value != null;
			}
		}

		#endregion

		/// <summary>
		/// Adds the versions of all ten attributes to the base version.
		/// </summary>
		public override ulong Version {
			get { return base.Version + arenaSoloUnlocked.Version + arenaVersusUnlocked.Version + battleUnlocked.Version + landingFullUnlocked.Version + landingSceneUnlocked.Version + questsUnlocked.Version + glossaryUnlocked.Version + titleUnlocked.Version + aiAdeptUnlock.Version + aiExpertUnlock.Version; }
		}
	}
}
