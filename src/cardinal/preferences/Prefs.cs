/*
 * Builds the card game's static settings table, all assigned once in a static constructor. Values
 * held by zen's table are taken from there first, then this game's config definitions are created
 * with their defaults, and the namespace config value is read and passed to most system prefs.
 * User prefs and the numbered server settings follow. The order matters: the config definitions
 * and the namespace read depend on zen's table having loaded its config, and every field must be
 * assigned before the constructor returns because all are readonly.
 */
using solnerex.core.settings.config.definitions;
using solnerex.core.settings.playerPrefs.definitions;
using solnerex.core.settings.serverSettings.definitions;
using cardinal.src.demo;
using hydra.enums;

namespace cardinal.preferences
{
	/// <summary>
	/// The card game's table of stored settings. Settings that zen's Prefs already holds are the
	/// same objects here, so each one is stored and read in one place only.
	/// </summary>
	public static partial class Prefs
	{
		/// <summary>
		/// C# runs this constructor once, before the first access to any Prefs member. Static field
		/// initializers run before its body, so the GatewayUseSSL initializer at the end of the
		/// class reads zen's table even before the shared assignments below. Because every field is
		/// readonly, a new setting needs both a field declaration and an assignment here, or it
		/// stays at its default.
		/// </summary>
		static Prefs()
		{
			// SHARED WITH ZEN
			// Reading zen's table first runs its constructor, which loads game.cfg; the config
			// definitions below need that default config.
			SettingNamespace = zen.src.preferences.Prefs.SettingNamespace;
			// These fields take zen's definitions as they are, with no defaults of their own here.
			// A default for any of them is therefore changed in zen's table, not in this file.
			NetworkLogging = zen.src.preferences.Prefs.NetworkLogging;
			ForceDeckValidation = zen.src.preferences.Prefs.ForceDeckValidation;
			ForceDigest = zen.src.preferences.Prefs.forceDigest;
			AllowHiddenCollection = zen.src.preferences.Prefs.AllowHiddenCollection;
			// The asset, product, purchase and analytics addresses all come from zen's config
			// definitions. The card game only adds the analytics hostname, product id and
			// signature salt further down.
			AssetURL = zen.src.preferences.Prefs.AssetURL;
			DRProductsURL = zen.src.preferences.Prefs.DRProductsURL;
			DRPurchaseURL = zen.src.preferences.Prefs.DRPurchaseURL;
			DeloreanLogging = zen.src.preferences.Prefs.DeloreanLogging;
			AnalyticsEnabled = zen.src.preferences.Prefs.AnalyticsEnabled;
			AnalyticsURL = zen.src.preferences.Prefs.AnalyticsURL;
			// This is a server setting, not a config value, even though it sits with the shared
			// config. Its number is one of those zen's table uses, so it must not be reused in the
			// card game's range.
			HasSeenGold = zen.src.preferences.Prefs.HasSeenGold;

			// CONFIG
			// Overrides the locale; a missing or unsupported value leaves the saved one in use.
			Locale = new StringConfigDefinition("Locale", null);
			// Defaults to null when the config does not set it, like Locale above.
			LocationURL = new StringConfigDefinition("LocationURL", null);
			// With no DemoMode in config, the value is NONE.
			DemoMode = new EnumConfigDefinition<DemoModeFlavors>("DemoMode", DemoModeFlavors.NONE);
			// Zero or less turns the idle logout off.
			IdleTimeoutMinutes = new IntConfigDefinition("IdleTimeoutMinutes", 0);
			// This is true by default, so the social features stay on unless the config sets it to
			// false.
			ShowSocial = new BoolConfigDefinition("ShowSocial", true);
			HideVideoSettings = new BoolConfigDefinition("HideVideoSettings", false);
			// The flags from here to DebugAnalytics all default to false, so each stays off unless
			// the config turns it on.
			DisableRMT = new BoolConfigDefinition("DisableRMT", false);
			DebugIAP = new BoolConfigDefinition("DebugIAP", false);
			DebugSocial = new BoolConfigDefinition("DebugSocial", false);
			DebugAnalytics = new BoolConfigDefinition("DebugAnalytics", false);
			// The hostname defaults to null, the product id to 0, and the salt to an empty string
			// when the config leaves them out.
			AnalyticsHostname = new StringConfigDefinition("AnalyticsHostname", null);
			AnalyticsProductId = new IntConfigDefinition("AnalyticsProductId", 0);
			AnalyticsSignatureSalt = new StringConfigDefinition("AnalyticsSignatureSalt", string.Empty);

			// The namespace is read only once, here, after every config definition has been
			// created. The prefs that receive this value are built from it during this constructor
			// run.
			var scopeToken = SettingNamespace.Get();

			// SYSTEM
			ShowDebugTimers = BoolPrefDefinition.SystemPref("showDebugTimers", false);
			// The three rate-my-app prefs are created with the namespace value, like the
			// signed-document ids below them.
			RateMyAppHasSeen = BoolPrefDefinition.SystemPref("rateMyAppHasSeen", false, scopeToken);
			RateMyAppLastSeenClientVersion = StringPrefDefinition.SystemPref("rateMyAppLastSeenClientVersion", string.Empty, scopeToken);
			RateMyAppLoginsSinceUpdate = IntPrefDefinition.SystemPref("rateMyAppLoginsSinceUpdate", 0, scopeToken);
			// The ids of the legal documents last signed on this device; 0 until one is signed.
			FakeEULASigned = IntPrefDefinition.SystemPref("fakeEULASigned", 0, scopeToken);
			FakeBETASigned = IntPrefDefinition.SystemPref("fakeBETASigned", 0, scopeToken);

			// USER
			LastPracticeDifficulty = EnumPrefDefinition<AIDifficulties>.UserPref("lastPracticeDifficulty", AIDifficulties.Easy);
			SelectedStoryDifficulty = EnumPrefDefinition<DifficultyLevel>.UserPref("selectedStoryDifficulty", DifficultyLevel.Normal);
			// Negative until a pack set has been viewed.
			LastViewedPackSetInStore = IntPrefDefinition.UserPref("lastViewedPackSetInStore", -1);
			ObservableStatusSet = StringPrefDefinition.UserPref("observableStatusSet", string.Empty);
			// The ID of the last message of the day shown, so each shows once.
			LastSeenMotd = StringPrefDefinition.UserPref("lastSeenMotd", string.Empty);
			// The early PvP warning starts on. KickToLanding starts off.
			ShowEarlyPVPWarning = BoolPrefDefinition.UserPref("showEarlyPVPWarning", true);
			KickToLanding = BoolPrefDefinition.UserPref("kickToLanding", false);
			// The ranked season countdown shows once a day: the season end and days left it last showed.
			LastRememberedRankedSeasonEndTime = new WargTimePrefDefinition("lastRememberedRankedSeasonEndTime");
			// The count starts at 0 until a season end has been remembered.
			RememberedRankedSeasonDaysLeftCount = IntPrefDefinition.UserPref("rememberedRankedSeasonDaysLeftCount", 0);

			// SERVER
			// Server settings are addressed by number. zen's table uses 1, 20 to 26 and 51; the
			// card game's own run from 100. Keep each one distinct and unchanged so it keeps
			// reading the same stored value. The tutorial, message and unlock animation flags
			// start true and are cleared once shown.
			ShowAdventureClassChoiceTutorial = new BoolServerSettingDefinition(100, true);
			ShowAdventureMercenaryPick = new BoolServerSettingDefinition(101, true);
			ShowAdventurePVEMapTutorial = new BoolServerSettingDefinition(102, true);
			ShowAdventurePVEUnlockTutorial = new BoolServerSettingDefinition(103, true);
			ShowAdventurePVPMapTutorial = new BoolServerSettingDefinition(104, true);
			ShowAdventurePVPUnlockTutorial = new BoolServerSettingDefinition(105, true);
			ShowArenaBossLockAnim = new BoolServerSettingDefinition(106, true);
			ShowArenaCardSelectionTutorial = new BoolServerSettingDefinition(107, true);
			ShowArenaExplanationTutorial = new BoolServerSettingDefinition(108, true);
			ShowArenaLossTutorial = new BoolServerSettingDefinition(109, true);
			ShowArenaSecondCardSelectionTutorial = new BoolServerSettingDefinition(110, true);
			ShowArenaSoloUnlockAnim = new BoolServerSettingDefinition(111, true);
			ShowArenaVsUnlockAnim = new BoolServerSettingDefinition(112, true);
			ShowArenaWinTutorial = new BoolServerSettingDefinition(113, true);
			ShowBattleUnlocksAnim = new BoolServerSettingDefinition(114, true);
			ShowCardProgressionTutorial = new BoolServerSettingDefinition(115, true);
			ShowChaosArenaAttract = new BoolServerSettingDefinition(116, true);
			ShowConstellationMessage = new BoolServerSettingDefinition(117, true);
			ShowCostFilterTip = new BoolServerSettingDefinition(118, true);
			ShowDeckModTutorial = new BoolServerSettingDefinition(119, true);
			ShowFirstPracticeMessage = new BoolServerSettingDefinition(120, true);
			ShowFirstTimeChaosArenaVoiceover = new BoolServerSettingDefinition(121, true);
			ShowFirstVersusMessage = new BoolServerSettingDefinition(122, true);
			ShowGoldTutorial = new BoolServerSettingDefinition(123, true);
			ShowLandingButtonTooltips = new BoolServerSettingDefinition(124, true);
			ShowLearnMore = new BoolServerSettingDefinition(125, true);
			ShowNPQGranted = new BoolServerSettingDefinition(126, true);
			ShowNewDeckTutorial = new BoolServerSettingDefinition(127, true);
			ShowPVELossTutorial = new BoolServerSettingDefinition(128, true);
			ShowPVEWinTutorial = new BoolServerSettingDefinition(129, true);
			ShowPackStoreTutorial = new BoolServerSettingDefinition(130, true);
			ShowPackTutorial = new BoolServerSettingDefinition(131, true);
			ShowProfileTutorial = new BoolServerSettingDefinition(132, true);
			ShowQuestTutorial = new BoolServerSettingDefinition(133, true);
			ShowRankedLegendMessage = new BoolServerSettingDefinition(134, true);
			ShowRankedReachedLordMessage = new BoolServerSettingDefinition(135, true);
			ShowRankedReachedSerpentMessage = new BoolServerSettingDefinition(136, true);
			ShowSecondDeckAvailableMessage = new BoolServerSettingDefinition(137, true);
			ShowSoulGemSellingGuide = new BoolServerSettingDefinition(138, true);
			ShowSoulGemTutorial = new BoolServerSettingDefinition(139, true);
			ShowSoulGemsDroppedTutorial = new BoolServerSettingDefinition(140, true);
			ShowSoulTrapGuide = new BoolServerSettingDefinition(141, true);
			ShowStarterPackNag = new BoolServerSettingDefinition(142, true);
			ShowStoreArenaUnlockAnim = new BoolServerSettingDefinition(143, true);
			ShowStoreSetFilterTutorial = new BoolServerSettingDefinition(144, true);
			AutoplayFirstStoryMatch = new BoolServerSettingDefinition(145, true);
			// This starts false, unlike the tutorial and message flags around it.
			// ShowChapterSelectPostIntroMovie is the only other card game server setting that also
			// starts false.
			HasMadeAnyPurchase = new BoolServerSettingDefinition(146, false);
			NagAnonymousStoreUse = new BoolServerSettingDefinition(147, true);
			// While on, the chapter select stays open after the intro movie.
			ShowChapterSelectPostIntroMovie = new BoolServerSettingDefinition(148, false);
			// The card game's server settings use 100 through 149 with no gaps, which is 50
			// settings. 150 is the next number this table has not used.
			ShowWelcomeMessage = new BoolServerSettingDefinition(149, true);
		}

		/// <summary>
		/// These fields have no initializers, so the static constructor alone assigns them. Since
		/// C# runs it before the first access to the class, callers always see them assigned.
		/// </summary>
		public static readonly StringConfigDefinition SettingNamespace;
		public static readonly BoolConfigDefinition NetworkLogging;
		public static readonly BoolConfigDefinition ForceDeckValidation;
		public static readonly BoolConfigDefinition ForceDigest;
		public static readonly BoolConfigDefinition AllowHiddenCollection;
		public static readonly StringConfigDefinition AssetURL;
		public static readonly StringConfigDefinition DRProductsURL;
		public static readonly StringConfigDefinition DRPurchaseURL;
		public static readonly BoolConfigDefinition DeloreanLogging;
		public static readonly BoolConfigDefinition AnalyticsEnabled;
		public static readonly StringConfigDefinition AnalyticsURL;
		/// <summary>
		/// HasSeenGold is declared with the config fields because it comes from zen's table. Its
		/// type is a server setting.
		/// </summary>
		public static readonly BoolServerSettingDefinition HasSeenGold;

		/// <summary>
		/// Config definitions created by this table, in the same order as their assignments in the
		/// constructor.
		/// </summary>
		public static readonly StringConfigDefinition Locale;
		public static readonly StringConfigDefinition LocationURL;
		public static readonly EnumConfigDefinition<DemoModeFlavors> DemoMode;
		public static readonly IntConfigDefinition IdleTimeoutMinutes;
		public static readonly BoolConfigDefinition ShowSocial;
		public static readonly BoolConfigDefinition HideVideoSettings;
		public static readonly BoolConfigDefinition DisableRMT;
		public static readonly BoolConfigDefinition DebugIAP;
		public static readonly BoolConfigDefinition DebugSocial;
		public static readonly BoolConfigDefinition DebugAnalytics;
		public static readonly StringConfigDefinition AnalyticsHostname;
		public static readonly IntConfigDefinition AnalyticsProductId;
		public static readonly StringConfigDefinition AnalyticsSignatureSalt;

		/// <summary>
		/// System prefs. All of them except ShowDebugTimers were created with the namespace value.
		/// </summary>
		public static readonly BoolPrefDefinition ShowDebugTimers;
		public static readonly BoolPrefDefinition RateMyAppHasSeen;
		public static readonly StringPrefDefinition RateMyAppLastSeenClientVersion;
		public static readonly IntPrefDefinition RateMyAppLoginsSinceUpdate;
		public static readonly IntPrefDefinition FakeEULASigned;
		public static readonly IntPrefDefinition FakeBETASigned;

		/// <summary>
		/// User prefs. Their defaults are set in the constructor, apart from the season end time,
		/// which is built without one.
		/// </summary>
		public static readonly EnumPrefDefinition<AIDifficulties> LastPracticeDifficulty;
		public static readonly EnumPrefDefinition<DifficultyLevel> SelectedStoryDifficulty;
		public static readonly IntPrefDefinition LastViewedPackSetInStore;
		public static readonly StringPrefDefinition ObservableStatusSet;
		public static readonly StringPrefDefinition LastSeenMotd;
		public static readonly BoolPrefDefinition ShowEarlyPVPWarning;
		public static readonly BoolPrefDefinition KickToLanding;
		public static readonly WargTimePrefDefinition LastRememberedRankedSeasonEndTime;
		public static readonly IntPrefDefinition RememberedRankedSeasonDaysLeftCount;

		/// <summary>
		/// The 50 server setting fields are declared in the same order as their numbers, 100 to
		/// 149. When adding one, add it to both lists and give it a number not used by this table
		/// or zen's.
		/// </summary>
		public static readonly BoolServerSettingDefinition ShowAdventureClassChoiceTutorial;
		public static readonly BoolServerSettingDefinition ShowAdventureMercenaryPick;
		public static readonly BoolServerSettingDefinition ShowAdventurePVEMapTutorial;
		public static readonly BoolServerSettingDefinition ShowAdventurePVEUnlockTutorial;
		public static readonly BoolServerSettingDefinition ShowAdventurePVPMapTutorial;
		public static readonly BoolServerSettingDefinition ShowAdventurePVPUnlockTutorial;
		public static readonly BoolServerSettingDefinition ShowArenaBossLockAnim;
		public static readonly BoolServerSettingDefinition ShowArenaCardSelectionTutorial;
		public static readonly BoolServerSettingDefinition ShowArenaExplanationTutorial;
		public static readonly BoolServerSettingDefinition ShowArenaLossTutorial;
		public static readonly BoolServerSettingDefinition ShowArenaSecondCardSelectionTutorial;
		public static readonly BoolServerSettingDefinition ShowArenaSoloUnlockAnim;
		public static readonly BoolServerSettingDefinition ShowArenaVsUnlockAnim;
		public static readonly BoolServerSettingDefinition ShowArenaWinTutorial;
		public static readonly BoolServerSettingDefinition ShowBattleUnlocksAnim;
		public static readonly BoolServerSettingDefinition ShowCardProgressionTutorial;
		public static readonly BoolServerSettingDefinition ShowChaosArenaAttract;
		public static readonly BoolServerSettingDefinition ShowConstellationMessage;
		public static readonly BoolServerSettingDefinition ShowCostFilterTip;
		public static readonly BoolServerSettingDefinition ShowDeckModTutorial;
		public static readonly BoolServerSettingDefinition ShowFirstPracticeMessage;
		public static readonly BoolServerSettingDefinition ShowFirstTimeChaosArenaVoiceover;
		public static readonly BoolServerSettingDefinition ShowFirstVersusMessage;
		public static readonly BoolServerSettingDefinition ShowGoldTutorial;
		public static readonly BoolServerSettingDefinition ShowLandingButtonTooltips;
		public static readonly BoolServerSettingDefinition ShowLearnMore;
		public static readonly BoolServerSettingDefinition ShowNPQGranted;
		public static readonly BoolServerSettingDefinition ShowNewDeckTutorial;
		public static readonly BoolServerSettingDefinition ShowPVELossTutorial;
		public static readonly BoolServerSettingDefinition ShowPVEWinTutorial;
		public static readonly BoolServerSettingDefinition ShowPackStoreTutorial;
		public static readonly BoolServerSettingDefinition ShowPackTutorial;
		public static readonly BoolServerSettingDefinition ShowProfileTutorial;
		public static readonly BoolServerSettingDefinition ShowQuestTutorial;
		public static readonly BoolServerSettingDefinition ShowRankedLegendMessage;
		public static readonly BoolServerSettingDefinition ShowRankedReachedLordMessage;
		public static readonly BoolServerSettingDefinition ShowRankedReachedSerpentMessage;
		public static readonly BoolServerSettingDefinition ShowSecondDeckAvailableMessage;
		public static readonly BoolServerSettingDefinition ShowSoulGemSellingGuide;
		public static readonly BoolServerSettingDefinition ShowSoulGemTutorial;
		public static readonly BoolServerSettingDefinition ShowSoulGemsDroppedTutorial;
		public static readonly BoolServerSettingDefinition ShowSoulTrapGuide;
		public static readonly BoolServerSettingDefinition ShowStarterPackNag;
		public static readonly BoolServerSettingDefinition ShowStoreArenaUnlockAnim;
		public static readonly BoolServerSettingDefinition ShowStoreSetFilterTutorial;
		public static readonly BoolServerSettingDefinition AutoplayFirstStoryMatch;
		public static readonly BoolServerSettingDefinition HasMadeAnyPurchase;
		public static readonly BoolServerSettingDefinition NagAnonymousStoreUse;
		/// <summary>
		/// This setting and HasMadeAnyPurchase are the two in this list that start false.
		/// </summary>
		public static readonly BoolServerSettingDefinition ShowChapterSelectPostIntroMovie;
		/// <summary>
		/// This is the last of the card game's server settings, numbered 149.
		/// </summary>
		public static readonly BoolServerSettingDefinition ShowWelcomeMessage;

		// Forwarded to zen's table, where the gateway address and its SSL switch are read.
		public static readonly BoolConfigDefinition GatewayUseSSL = zen.src.preferences.Prefs.GatewayUseSSL;
	}
}
