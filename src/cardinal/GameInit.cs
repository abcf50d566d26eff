using UnityEngine;
using System.Collections;
using zen.src.preferences;
using cardinal.login;
using cardinal.account;
using cardinal.match;
using zen.src.menus;
using zen.src.menus.commands;
using zen.src.login.commands;
using solnerex.core.session;
using solnerex.core.settings.serverSettings;
using solnerex.core.settings.serverSettings.storage;
using solnerex.core;
using solnerex.core.account;
using solnerex.core.attributes;
using solnerex.core.hockeyapp;
using solnerex.core.progression;
using solnerex.core.data;
using zen.attributes;
using solnerex.core.commands;
using solnerex.core.settings.config.definitions;
using solnerex.core.settings.playerPrefs.definitions;
using solnerex.core.notifications;
using solnerex.core.notifications.messages.incoming;
using solnerex.core.appirater;
using cardinal.localization;

namespace cardinal
{
	public class GameInit : MonoBehaviour
	{
		private CommandExecutor executor;

		/// <summary>
		/// Set once Start has set up the services and begun loading the first scene.
		/// </summary>
		public bool initialized;

		private void Awake()
		{
			ReflectionTypeInitializer.Initialize();
			RegisterManagers();

			if (Prefs.AllowDiagnostics)
			{
				Object diagnosticsObject = Resources.Load("diagnostics/DiagnosticsDisplay");
				DontDestroyOnLoad(Instantiate(diagnosticsObject));
			}

			#if UNITY_EDITOR
			#else
			Screen.sleepTimeout = -1;  // ios won't sleep, except in editor.
			#endif
			
			Application.targetFrameRate = 30;
		}

		private IEnumerator Start()
		{
			executor = Finder.FindOrThrow<CommandExecutor>();
			SessionProvider session = Finder.FindOrThrow<SessionProvider>();
			session.gameObject.AddComponent<GamePreloader>();
			// The locale that the number and time formats read; a language given on the command line wins.
			session.gameObject.AddComponent<cardinal.src.localization.LocaleProvider>().Initialize(Finder.FindOrThrow<cardinal.src.login.CommandLineArgs>().Locale);
			yield return executor.Execute(new InitLocalization(Prefs.SavedLocale.Get().Get(), false));
			InitAttributes();
			AccountProvider accounts = session.gameObject.AddComponent<AccountProvider>();
			accounts.SetSource(new WargAccountSource(accounts, session));
			accounts.SetFactory(new hydra.data.account.HydraAccountProvider());
			Finder.FindOrThrow<solnerex.core.commerce.WalletProvider>().SetSource(new solnerex.core.commerce.WargWalletSource(accounts, new HydraWallet()));
	#if USE_HOCKEYAPP
			string hockeyAppID = Prefs.HockeyAppID;
			if (!string.IsNullOrEmpty(hockeyAppID))
			{
				HockeyAppProvider hockey;
				if (Finder.TryFind(out hockey))
				{
					hockey.Initialize(hockeyAppID, "1.14.1.658");
				}
			}
	#endif
			Scenarios scenarios = session.gameObject.AddComponent<Scenarios>();
			scenarios.SetSource(new WargScenariosSource(session, new HydraScenarios(), null));
			session.gameObject.AddComponent<WargServerSettingStorage>();
			session.gameObject.AddComponent<HydraSessionOptions>();
			Finder.FindOrThrow<solnerex.core.collection.Collection>().SetSource(new solnerex.core.collection.WargCollectionSource(session));
			Finder.FindOrThrow<solnerex.core.deck.Decks>().SetSource(new solnerex.core.deck.WargDecksSource(session, new HydraDecks()));

			Notifications notifications = session.gameObject.AddComponent<Notifications>();
			notifications.SetSource(new WargNotificationsSource(session, WargNotificationsSource.NEVER_AUTO_ACKNOWLEDGE));
			solnerex.core.matchmaking.MatchmakingProvider matchmaking = session.gameObject.AddComponent<solnerex.core.matchmaking.MatchmakingProvider>();
			matchmaking.SetSource(new cardinal.matchMaking.CardinalMatchmakingSource(session));
			solnerex.core.commerce.singles.SinglesProvider singles = session.gameObject.AddComponent<solnerex.core.commerce.singles.SinglesProvider>();
			singles.SetSource(new cardinal.src.commerce.ZombieSinglesSource());
			session.gameObject.AddComponent<ReconnectModel>();
			session.gameObject.AddComponent<MatchModel>();
			session.gameObject.AddComponent<SceneChangeModel>();
			session.gameObject.AddComponent<SceneTransitionProvider>();
			// The cheat console, where the build has one, reads its arguments the card game's way.
			solnerex.core.cheats.Cheats cheats;
			if (Finder.TryFind(out cheats))
				cheats.CheatParser = new CardinalCheatParser();
			InitCursor();
			loadFirstScene();
			initialized = true;
		}

		private void loadFirstScene()
		{
			if (Prefs.DemoBuild)
			{
				CommandUtil.Execute(new ChangeScene(SceneName.ConventionDemo, true).Then(() => CommandUtil.Execute(Finder.FindOrThrow<GameSelectMenu>().Show())));
			}
			else
			{
				IEnumerator load = new ChangeScene(SceneName.ScreenOrientation, true).Then(new SetOrientationCommand());
				if (!Application.isEditor && Application.platform != RuntimePlatform.Android)
				{
					// No splash screen in the editor (it uses GL) or on Android
					load = load.Then(new ChangeScene(SceneName.Splash1, true)).Then(new Wait(1.5f));
				}
				load = load.Then(new ChangeScene(SceneName.Menus, true))
					// Start the menu, and when it's done, see if they should get the rating window
					.Then(_ =>
					{
						if (Input.GetJoystickNames().Length > 0)
						{
							ControllerMapShieldDialog controllerMapShield = Finder.FindOrThrow<ControllerMapShieldDialog>();
							controllerMapShield.ThenContinueTo<GameSelectMenu>(() => CommandUtil.Execute(new ShowMOTD()));
							return controllerMapShield.Show();
						}
						return Finder.FindOrThrow<GameSelectMenu>().Show().Then(new ShowMOTD());
					})
					.Then(() => 
					{
						if (!SystemInfo.deviceModel.Contains("NVIDIA SHIELD Android TV"))
						{
							AppiraterHandler.SetupAppiraterText("Rate the App", "Enjoying Lanterns?  Please, take a moment to rate it.", "Rate the App", "Remind me Later", "No Thanks");
							AppiraterHandler.UpdateSignificantEventCount(Prefs.SignificantEventCount);
						}
					});
				CommandUtil.Execute(load);
			}
		}

		public static void InitCursor()
		{

		}

		public static void InitAttributes()
		{
			AttributeDefinitions.Initialize(ZenAttributes.Definitions);
		}

		public static void RegisterManagers()
		{
			GameManagers gamesetup = GameManagers.Get();
			GameObject managerObj = gamesetup.gameObject;
			managerObj.AddComponent<EventDispatcher>();
		}
	}
}
