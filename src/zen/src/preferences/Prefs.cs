/*
 * Declares player preferences, server settings and game.cfg config values as public static
 * readonly definition objects, each with a key or id and a default, all built once in the static
 * constructor. System prefs and server settings come first. The default config file is set up
 * next, and the config definitions follow it. The SettingNamespace config value is then read to
 * scope the remembered login, event count, locale and pass-and-play prefs. Other code, such as the
 * bundle config, reads its values through these definitions.
 */
using solnerex.core.settings.config;
using solnerex.core.settings.config.definitions;
using solnerex.core.settings.playerPrefs;
using solnerex.core.settings.playerPrefs.definitions;
using solnerex.core.settings.serverSettings.definitions;
using solnerex.core.video;
using solnerex.core.video.settings;
using hydra.enums;
using static TextLocalization;

namespace zen.src.preferences 
{       
    public static class Prefs
    {
        /// <summary>
        /// Runs once, on the first access to any Prefs member, so that first read also triggers the
        /// InitializeDefaultConfig call and every definition below; statements that depend on
        /// earlier ones must keep their order.
        /// </summary>
        static Prefs()
        {
			// SYSTEM SCOPE
			
            MusicVolume = FloatPrefDefinition.SystemPref("musicVolume", 0.5f);
            // Mute is stored in separate bool prefs, apart from the float volumes; music defaults
            // to half volume and effects to full.
            MusicMuted = BoolPrefDefinition.SystemPref("musicMuted", false);
            SFXVolume = FloatPrefDefinition.SystemPref("sfxVolume", 1.0f);
            SFXMuted = BoolPrefDefinition.SystemPref("sfxMuted", false);
            PlaySoundInBackground = BoolPrefDefinition.SystemPref("playSoundInBackground", true);
			
            Screen = new ScreenPrefsDefinition(ScreenResolution.Native, false);
			Quality = EnumPrefDefinition<QualitySetting>.SystemPref("quality", QualitySetting.Auto);
            
			// Tutorial flags come in pairs, a server setting addressed by numeric id and a client
			// pref addressed by key; they are separate definitions, and nothing here keeps the two
			// halves in step.
			ShowTutorialServer = new BoolServerSettingDefinition(1, true);
			ShowTutorialClient = new BoolPrefDefinition("showTutorial", false, true);

            ExpansionOn = new BoolPrefDefinition("expansionOn", false, false);

            SoloAILevel = new IntPrefDefinition("SoloAILevel", false, 1);
            SelectedTray = new IntPrefDefinition("SelectedTray", true, -1);

            // DismissedMOTD is kept as a string pref whose default is the text "0", not as an int
            // pref.
            DismissedMOTD = new StringPrefDefinition("DismissedMOTD", false, "0");
			
			ShownExpansionTutorialServer = new BoolServerSettingDefinition(51, false);
			ShownExpansionTutorialClient = new BoolPrefDefinition("shownExpansionTutorial", false,  false);

			StandardGamesPlayedClient = new IntPrefDefinition("standardGamesPlayed", false, 0);

			// The five bumper flags use consecutive server ids 20 to 24 and default to true, and
			// AcceptedEULA and HasSeenGold take 25 and 26; every server id in this constructor is
			// distinct, 1 and 51 included.
			ShowSupportsBumper = new BoolServerSettingDefinition(20, true);
			ShowItemsBumper = new BoolServerSettingDefinition(21, true);
			ShowFiltersBumper = new BoolServerSettingDefinition(22, true);
			ShowCostsBumper = new BoolServerSettingDefinition(23, true);
			ShowReactionsBumper = new BoolServerSettingDefinition(24, true);

			AcceptedEULA = new BoolServerSettingDefinition(25, false);
			HasSeenGold = new BoolServerSettingDefinition(26, true);

			// The account formatter is installed on SimpleSettings before the config file is
			// initialized and before the scoped prefs are created.
			SimpleSettings.AccountPrefFormatter = new AccountPrefFormatter();

			var multiConfigDirectory = MultiConfig.GetDirectory();

			// game.cfg inside the MultiConfig directory becomes the default config, and every
			// config definition in this constructor is created after this call, so new ones belong
			// below it.
			ConfigDefinition.InitializeDefaultConfig(multiConfigDirectory, "game.cfg");

			// These five string configs have null as their default.
			GatewayHostname = new StringConfigDefinition("GatewayHostname", null);
			PlatformAuthURL = new StringConfigDefinition("PlatformAuthURL", null);
			SocialService = new StringConfigDefinition("SocialService", null);
			AssetURL = new StringConfigDefinition("assetURL", null);
			VersionURL = new StringConfigDefinition("versionURL", null);

			EnableMultiTouch = new BoolConfigDefinition("EnableMultiTouch", false);
			NetworkLogging = new BoolConfigDefinition("NetworkLogging", false);
            AllowDiagnostics = new BoolConfigDefinition("AllowDiagnostics", false);
			DemoBuild = new BoolConfigDefinition("DemoBuild", false);

            SettingNamespace = new StringConfigDefinition("SettingNamespace", string.Empty);

            // The namespace is read once, here, and passed as the scope token to the prefs below,
            // so a different SettingNamespace in game.cfg gives them a different scope; later
            // edits do not rescope them.
            var scopeToken = SettingNamespace.Get();

			// USER
			RememberAutoLogin = BoolPrefDefinition.SystemPref("rememberLogin", false, scopeToken);
            RememberedUser = StringPrefDefinition.SystemPref("rememberedUser", string.Empty, scopeToken);
            RememberedScreenname = StringPrefDefinition.SystemPref("rememberedScreenname", string.Empty, scopeToken);
            RememberedScreennameID = StringPrefDefinition.SystemPref("rememberedScreennameID", string.Empty, scopeToken);
			// The password pref is also given the device identifier, and scopeToken is passed by
			// name rather than by position.
			RememberedPassword = EncryptedStringPrefDefinition.SystemPref("rememberedPassword", solnerex.core.device.DeviceUniqueIdentifier.ID, scopeToken: scopeToken);

			SignificantEventCount = IntPrefDefinition.SystemPref("significantEventCount", 0, scopeToken);

            // The default locale is TextLocalization.SystemLocale as evaluated when this
            // constructor runs.
            SavedLocale = new EnumPrefDefinition<Locale>("SavedLocale", false, TextLocalization.SystemLocale, scopeToken);

			// Field names count from 1 while keys count from 0, so User1 reads
			// rememberedPassAndPlay0; renaming a key would leave any existing saved value under
			// the old one.
			RememberedPassAndPlayUser1 = StringPrefDefinition.SystemPref("rememberedPassAndPlay0", string.Empty, scopeToken);
			RememberedPassAndPlayUser2 = StringPrefDefinition.SystemPref("rememberedPassAndPlay1", string.Empty, scopeToken);
			RememberedPassAndPlayUser3 = StringPrefDefinition.SystemPref("rememberedPassAndPlay2", string.Empty, scopeToken);
			RememberedPassAndPlayUser4 = StringPrefDefinition.SystemPref("rememberedPassAndPlay3", string.Empty, scopeToken);

			//enable crash reports through Hockey.
			HockeyAppID = new StringConfigDefinition ("HockeyAppID", "");

			forceDigest = new BoolConfigDefinition ("forceDigest", false);

			ForceDeckValidation = new BoolConfigDefinition ("ForceDeckValidation", false);

			GatewayPort = new IntConfigDefinition ("GatewayPort", 39389);

			// Read by CardinalBundleConfig as UseVersionedAssetNames, and on by default.
			VersionedAssetNames = new BoolConfigDefinition("versionedAssetNames", true);

			AllowHiddenCollection = new BoolConfigDefinition ("AllowHiddenCollection", false);

			DisableBugManager = new BoolConfigDefinition("DisableBugManager", true);
            BugManagerLevel = new IntConfigDefinition("BugManagerLevel", 1);

			AnalyticsEnabled = new BoolConfigDefinition("AnalyticsEnabled", false);
			AnalyticsURL = new StringConfigDefinition ("AnalyticsURL", "https://analytics.example:27400/collector/v1/");
			AnalyticsAuth = new StringConfigDefinition ("AnalyticsAuth", "YOUR_ANALYTICS_AUTH_TOKEN");
			DeloreanLogging = new BoolConfigDefinition("DeloreanLogging", false);

			// Commerce
			DRProductsURL = new StringConfigDefinition ("DRProductsURL", "https://commerce-uat.example/rest/services/offers/v3/?client=shop.example");
			DRPurchaseURL = new StringConfigDefinition ("DRPurchaseURL", "https://cdn.fatfoogoo.com/uat.pok/store/shop.example/cardinal/v1/default/");
			CommerceTestingIP = new StringConfigDefinition ("commerceTestingIP", string.Empty);

			// Skip all logo screens and transition straight to main menu.
			SkipLogos = new BoolConfigDefinition("skipLogos", UnityEngine.Application.isEditor);

			//Store the user's last decision for versus mode
			LastVersusRanked = BoolPrefDefinition.UserPref("lastVersusRanked", false);

			// The gateway is reached over SSL unless game.cfg turns it off.
			GatewayUseSSL = new BoolConfigDefinition("GatewayUseSSL", true);

		}

		/// <summary>
		/// Declaration order here differs from assignment order in the static constructor and does
		/// not matter, since every field is assigned there rather than by an initializer.
		/// </summary>
		public static readonly StringConfigDefinition GatewayHostname;
		public static readonly IntConfigDefinition GatewayPort;
		public static readonly BoolConfigDefinition NetworkLogging;
		public static readonly StringConfigDefinition HockeyAppID;
		public static readonly StringConfigDefinition PlatformAuthURL;
		public static readonly StringConfigDefinition SocialService;

		public static readonly BoolConfigDefinition SkipLogos;

		public static readonly BoolConfigDefinition DeloreanLogging;
		public static readonly StringConfigDefinition DRProductsURL;
		public static readonly StringConfigDefinition DRPurchaseURL;
		public static readonly StringConfigDefinition CommerceTestingIP;
		public static readonly BoolConfigDefinition AllowDiagnostics;
		public static readonly StringConfigDefinition SettingNamespace;
		public static readonly BoolPrefDefinition RememberAutoLogin;
		public static readonly StringPrefDefinition RememberedUser;
		public static readonly StringPrefDefinition RememberedScreenname;
		public static readonly StringPrefDefinition RememberedScreennameID;
		public static readonly EncryptedStringPrefDefinition RememberedPassword;
		public static readonly IntPrefDefinition SignificantEventCount;
		
		public static readonly BoolConfigDefinition forceDigest;

		public static readonly BoolConfigDefinition ForceDeckValidation;

		public static readonly StringPrefDefinition RememberedPassAndPlayUser1;
		public static readonly StringPrefDefinition RememberedPassAndPlayUser2;
		public static readonly StringPrefDefinition RememberedPassAndPlayUser3;
		public static readonly StringPrefDefinition RememberedPassAndPlayUser4;

		public static readonly EnumPrefDefinition<Locale> SavedLocale;

		public static readonly FloatPrefDefinition MusicVolume;
		public static readonly BoolPrefDefinition MusicMuted;
		public static readonly FloatPrefDefinition SFXVolume;
		public static readonly BoolPrefDefinition SFXMuted;
		public static readonly BoolPrefDefinition PlaySoundInBackground;

        public static readonly ScreenPrefsDefinition Screen;
		public static readonly EnumPrefDefinition<QualitySetting> Quality;

		public static readonly BoolServerSettingDefinition ShowTutorialServer;
		public static readonly BoolPrefDefinition ShowTutorialClient;

        public static readonly BoolPrefDefinition ExpansionOn;

		public static readonly IntPrefDefinition SoloAILevel;
		public static readonly IntPrefDefinition SelectedTray;

        public static readonly StringPrefDefinition DismissedMOTD;

		public static readonly BoolServerSettingDefinition ShownExpansionTutorialServer;
		public static readonly BoolPrefDefinition ShownExpansionTutorialClient;

		public static readonly IntPrefDefinition StandardGamesPlayedClient;

		public static readonly BoolServerSettingDefinition ShowSupportsBumper;
		public static readonly BoolServerSettingDefinition ShowItemsBumper;
		public static readonly BoolServerSettingDefinition ShowFiltersBumper;
		public static readonly BoolServerSettingDefinition ShowCostsBumper;
		public static readonly BoolServerSettingDefinition ShowReactionsBumper;

		public static readonly BoolServerSettingDefinition AcceptedEULA;
		public static readonly BoolServerSettingDefinition HasSeenGold;

		/// <summary>
		/// CardinalBundleConfig reads these three, so the null URL defaults reach the bundle system
		/// unchanged when game.cfg omits them.
		/// </summary>
		public static readonly StringConfigDefinition AssetURL;
		public static readonly StringConfigDefinition VersionURL;
		public static readonly BoolConfigDefinition VersionedAssetNames;

		//Toggle user setting to view hidden collection cards
		public static readonly BoolConfigDefinition AllowHiddenCollection;

		public static readonly BoolConfigDefinition DisableBugManager;
		public static readonly IntConfigDefinition BugManagerLevel;

		//Support for 2 finger gestures
		public static readonly BoolConfigDefinition EnableMultiTouch;

		//Stores the user selection at the versus preview screen for next time.
		public static readonly BoolPrefDefinition LastVersusRanked;

		public static readonly BoolConfigDefinition DemoBuild;

		public static readonly BoolConfigDefinition AnalyticsEnabled;
		public static readonly StringConfigDefinition AnalyticsURL;
		public static readonly StringConfigDefinition AnalyticsAuth;

		public static readonly BoolConfigDefinition GatewayUseSSL;
	}
}
