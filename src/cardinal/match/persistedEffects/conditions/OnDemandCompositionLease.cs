/*
 * Wraps one card and its visibility configuration for condition checks, fetching data components
 * only when first asked. Mode is read from the configuration, while status, keyword,
 * suppress-effect and achievement data are read from the entity. Each getter keeps a component
 * once found, and the setters let a caller supply one directly. IsEntityActive combines visibility
 * with the display mode.
 */
using cardinal.renderer.configData;
using solnerex.core.data.composition;
using solnerex.core.match;
using solnerex.core.rendererManagement.configData;

namespace cardinal.match.persistedEffects.conditions {
	public class OnDemandCompositionLease {
		private ModeData mode;

		public ModeData Mode {
			get {
				// A lookup that finds nothing leaves the field null, so the next access tries
				// again; the other getters behave the same way.
				if ( mode == null ) {
					Config.TryGetOne( out mode );
				}

				return mode;
			}
			set { mode = value; }
		}

		private HydraStatusData status;

		public HydraStatusData Status {
			get {
				if ( status == null ) {
					Entity.TryGetOne( out status );
				}

				return status;
			}
			set { status = value; }
		}

		private HydraKeywordData keyword;

		public HydraKeywordData Keyword {
			get {
				if ( keyword == null ) {
					Entity.TryGetOne( out keyword );
				}

				return keyword;
			}
			set { keyword = value; }
		}

		private HydraSuppressEffectData suppressEffect;

		public HydraSuppressEffectData SuppressEffect {
			get {
				if ( suppressEffect == null ) {
					Entity.TryGetOne( out suppressEffect );
				}

				return suppressEffect;
			}
			set { suppressEffect = value; }
		}

		private cardinal.src.data.AchievementTagsData achievement;

		public cardinal.src.data.AchievementTagsData Achievement {
			get {
				if ( achievement == null ) {
					Entity.TryGetOne( out achievement );
				}

				return achievement;
			}
			set { achievement = value; }
		}

		public EntityComponent Entity { get; private set; }
		public VisibilityConfiguration Config { get; private set; }

		public OnDemandCompositionLease( EntityComponent entity, VisibilityConfiguration config ) {
			Entity = entity;
			Config = config;
		}

		public bool IsEntityActive() {
			var isActive = false;
			// Without a mode or a configuration the card counts as inactive. Otherwise it must be
			// shown and in Detailed, Hand, InPlay, Support, Avatar1 or Avatar2 mode.
			if ( Mode != null && Config != null ) {
				isActive = Config.Show
				               && (
					               Mode.Mode == ModeData.DisplayMode.Detailed ||
					               Mode.Mode == ModeData.DisplayMode.Hand ||
					               Mode.Mode == ModeData.DisplayMode.InPlay ||
					               Mode.Mode == ModeData.DisplayMode.Support ||
					               Mode.Mode == ModeData.DisplayMode.Avatar1 ||
					               Mode.Mode == ModeData.DisplayMode.Avatar2
					               );
			}

			return isActive;
		}
	}
}
