/*
 * Builds analytics payloads and sends them. Each public method picks an event name and payload,
 * then runs a SendEvent command through CommandUtil. Most of them also pass the same name and the
 * payload's AppsFlyer data to AppsFlyer.trackRichEvent, but CustomEvent and ApplicationStarted
 * send only the command. SOLNEREXAnalyticsEventData fills account and server-version fields from
 * providers located through Finder, or leaves them null when those providers are absent or
 * uninitialized. PerformanceAnalyticsEventData records device, quality level and platform at
 * construction, next to frame rates given by the caller.
 */
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.data.composition;
using solnerex.core.data.providers;
using solnerex.core.wargServer;
using solnerex.core.appsflyer;
using cardinal.account;
using solnerex.core.session;
using solnerex.core.account;
using hydra.attributes;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace cardinal.src.analytics
{
	public static class CardinalAnalytics
	{
		public const string LoginEventName = "loginTrackingEvent";

		/// <summary>
		/// Set by the first ApplicationStarted call and never cleared here, so every later call
		/// sends nothing.
		/// </summary>
		private static bool started = false;

		public static void ApplicationStarted()
		{
			if (started == false)
			{
				started = true;
				// Resolves to the three-parameter overload: the event name is loginTrackingEvent,
				// the category is applicationStarted, and no session is given, so the server
				// version is looked up from SessionProvider.
				CustomEvent(CardinalAnalytics.LoginEventName, "applicationStarted");
			}
		}

		/// <summary>
		/// Flattens the payload into string pairs through GetAppsFlyerData, then forwards them
		/// under the same event name.
		/// </summary>
		private static void appsFlyerEvent(string eventName, BaseAnalyticsEventData eventData)
		{
			Dictionary<string, string> data = new Dictionary<string, string>();
			eventData.GetAppsFlyerData(data);
			AppsFlyer.trackRichEvent(eventName, data);
		}

		/// <summary>
		/// Sends to the SendEvent command first and to AppsFlyer second, both with the same name
		/// and payload.
		/// </summary>
		private static void simpleEvent(string eventName, BaseAnalyticsEventData eventData)
		{
			CommandUtil.Execute(new SendEvent(eventName, eventData));

			appsFlyerEvent(eventName, eventData);
		}

		private static void formEvent(string eventName, DataComposition formData)
		{
			// Wraps the raw form composition once, so both sinks receive the same
			// RegistrationFormData object.
			RegistrationFormData data = new RegistrationFormData(formData);
			CommandUtil.Execute(new SendEvent(eventName, data));

			appsFlyerEvent(eventName, data);
		}

		public static void DisplayLogos()
		{
			BaseAnalyticsEventData logos_data = new BaseAnalyticsEventData();

			simpleEvent("displayLogo", logos_data);
		}

		public static void StartRegistrationForm(string activator)
		{
			StartRegistrationEventData start_registration_data = new StartRegistrationEventData(activator);

			simpleEvent("startRegistrationForm", start_registration_data);
		}

		public static void SendRegistration(DataComposition formData)
		{
			formEvent("sendRegistration", formData);
		}

		public static void ExitRegistrationForm(DataComposition formData)
		{
			formEvent("exitRegistration", formData);
		}

		public static void CustomEvent(string category, WargSession session = null)
		{
			// Passes null as the name, which the other overload replaces with customEvent.
			CustomEvent(null, category, session);
		}

		public static void CustomEvent(string eventName, string category, WargSession session = null)
		{
			// Null and empty names both fall back to customEvent; for example, CustomEvent("x")
			// sends event customEvent with category x.
			if (string.IsNullOrEmpty(eventName))
			{
				eventName = "customEvent";
			}

			// Throws ArgumentException on a null or empty category before anything is sent.
			SOLNEREXAnalyticsEventData custom_data = new SOLNEREXAnalyticsEventData(category, session);

			CommandUtil.Execute(new SendEvent(eventName, custom_data));
		}

		public static void ApplicationPaused()
		{
			string eventName = "onAppPause";
			ApplicationPausedData paused_data = new ApplicationPausedData();

			// Uses the same order as simpleEvent: the command first, then AppsFlyer.
			CommandUtil.Execute(new SendEvent(eventName, paused_data));
			appsFlyerEvent(eventName, paused_data);
		}
	}

	public class SOLNEREXAnalyticsEventData : BaseAnalyticsEventData
	{
		[JsonFx.Json.JsonName("category")]
		public string Category;

		[JsonFx.Json.JsonName("serverVersion")]
		public string ServerVersion;

		[JsonFx.Json.JsonName("solnerexAccountId")]
		public AccountID SolnerexAccountId;

		[JsonFx.Json.JsonName("taldenoAccountId")]
		public BEAMID TaldenoAccountId;

		[JsonFx.Json.JsonName("isGuestAccount")]
		public bool? IsGuestAccount;

		public SOLNEREXAnalyticsEventData(string category, WargSession session = null)
		{
			if (string.IsNullOrEmpty(category))
			{
				throw new ArgumentException("Category can't be null or empty.");
			}

			Category = category;

			AccountProvider provider;
			// Account fields are set only when an AccountProvider is found and initialized;
			// otherwise all three stay null.
			if (Finder.TryFind(out provider) && provider.Initialized)
			{
				SolnerexAccountId = provider.Account.AccountID;
				TaldenoAccountId = (BEAMID)provider.Account;
				IsGuestAccount = provider.Account.GetAttribute<bool?>(HydraAttributes.GuestAccount).Value;
			}
			else
			{
				SolnerexAccountId = null;
				TaldenoAccountId = null;
				IsGuestAccount = null;
			}

			// An explicit session wins; otherwise the version comes from an initialized
			// SessionProvider, and failing that it is null.
			if (session != null)
			{
				ServerVersion = session.Version;
			}
			else
			{
				SessionProvider sessionProvider;
				if (Finder.TryFind(out sessionProvider) && sessionProvider.Initialized)
				{
					ServerVersion = sessionProvider.Session.Version;
				}
				else
				{
					ServerVersion = null;
				}
			}
		}
	}

	public class PerformanceAnalyticsEventData : BaseAnalyticsEventData
	{
		[JsonFx.Json.JsonName("accountID")]
		public string accountID;
		[JsonFx.Json.JsonName("deviceGeneration")]
		public string deviceGeneration;
		[JsonFx.Json.JsonName("qualitySetting")]
		public int qualitySetting;
		[JsonFx.Json.JsonName("platform")]
		public string platform;
		[JsonFx.Json.JsonName("lowFrameRate")]
		public uint lowFrameRate;
		[JsonFx.Json.JsonName("highFrameRate")]
		public uint highFrameRate;
		[JsonFx.Json.JsonName("averageFrameRate")]
		public uint averageFrameRate;

		public PerformanceAnalyticsEventData(string accountID, uint lowFrameRate, uint highFrameRate, uint averageFrameRate)
		{
			this.accountID = accountID;

			// Mobile devices report their model; other platforms get a string such as "processor &
			// GPU name (GPU id)".
			if (Application.isMobilePlatform)
			{
				deviceGeneration = SystemInfo.deviceModel;
			}
			else
			{
				deviceGeneration = string.Format("{0} & {1} ({2})", SystemInfo.processorType, SystemInfo.graphicsDeviceName, SystemInfo.graphicsDeviceID);
			}
			// Stores the index of the active quality level, not its name.
			qualitySetting = QualitySettings.GetQualityLevel();
			this.platform = solnerex.core.platform.PlatformUtil.CurrentPlatformAsString;
			this.lowFrameRate = lowFrameRate;
			this.highFrameRate = highFrameRate;
			this.averageFrameRate = averageFrameRate;
		}
	}
}
