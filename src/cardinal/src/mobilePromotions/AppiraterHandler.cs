using cardinal.preferences;
using UnityEngine;
using System.Collections;

namespace cardinal.src.mobilePromotions
{
	public class AppiraterHandler
	{
		#if UNITY_ANDROID
		private const int numberOfLoginsUntilPrompt = 3;
		private static bool loggedIn = false;
		private static bool debugOn = false;
		private static bool initializedAndroidPlugin = false;
		private static AndroidJavaRunnable changeLanguageRunnable;

		/// <summary>
		/// Initialize all the UI dialog settings
		/// <summary>
		private static void _InitializeAndroidPlugin()
		{
			if(!initializedAndroidPlugin)
			{
				if(debugOn)
				{
					Debug.Log("_InitializeAndroidPlugin");
				}

				AndroidJavaClass unityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
				AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

				activity.Call ("runOnUiThread", 
					changeLanguageRunnable ?? (changeLanguageRunnable = new AndroidJavaRunnable (delegate() {
						using (AndroidJavaClass appirate = new AndroidJavaClass ("com.sbstrm.appirater.Appirater")) 
						{
							appirate.CallStatic("changeLanguage", getBodyText(), getNoThanksText(), getRemindMeLaterText(), getRateTheAppText());
						}
					}))
				);

				initializedAndroidPlugin = true;
			}
		}

		/// <summary>
		/// Requests Appirater to run the forceRateApp method on UI/Ui thread
		/// <summary>
		private static void _PopRateAppRequest(string locStrings)
		{
			_InitializeAndroidPlugin();

			if(debugOn)
			{
				Debug.Log("_PopRateAppRequest");
			}

			AndroidJavaClass unityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

			activity.Call ("runOnUiThread", 
				new AndroidJavaRunnable (delegate() {
					using (AndroidJavaClass appirate = new AndroidJavaClass ("com.sbstrm.appirater.Appirater")) 
					{
						appirate.CallStatic("ForcePop", activity);
					}
				})
			);
		}

		/// <summary>
		/// Pops the rate dialog.
		/// <summary>
		private static void _ForcePopRateApp(string locStrings)
		{
			_PopRateAppRequest(locStrings);
		}

		/// <summary>
		/// The shows the UI for rating the app again on Ui/UI thread
		/// <summary>
		private static void _ResetUserRateAppStatus(string locStrings)
		{
			if(debugOn)
			{
				Debug.Log("_ResetUserRateAppStatus");
			}

			AndroidJavaClass unityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

			activity.Call ("runOnUiThread",
				new AndroidJavaRunnable (delegate() {
					using (AndroidJavaClass appirate = new AndroidJavaClass ("com.sbstrm.appirater.Appirater")) 
					{
						appirate.CallStatic("ResetPrefs", activity);
					}
				})
			);
		}

		/// <summary>
		/// Determines if the user responds yes to the remind me later in the Android Appirater UI
		/// <summary>
		private static bool _DidOptToRemindLater()
		{
			bool retval = true;

			if(debugOn)
			{
				Debug.Log("_DidOptToRemindLater");
			}

			using (AndroidJavaClass appirate = new AndroidJavaClass ("com.sbstrm.appirater.Appirater")) 
			{
				retval = appirate.GetStatic<bool>("DidOptToRemindLater");
			}

			return retval;
		}

		private static bool _AppiraterDialogOpen()
		{
			bool retval = false;

			using (AndroidJavaClass appirate = new AndroidJavaClass ("com.sbstrm.appirater.Appirater")) 
			{
				retval = appirate.GetStatic<bool>("AppiraterDialogOpen");
			}

			return retval;
		}

		private static IEnumerator popAppiraterMessage()
		{
			if(debugOn)
			{
				Debug.Log("Call to Display the Appirate popup");
			}

			Prefs.RateMyAppHasSeen.Set(true);
			_PopRateAppRequest(getLocalizedMessageStrings());
			// The pop runs later on the UI thread, so a frame passes before the dialog is checked.
			yield return null;

			while(_AppiraterDialogOpen())
			{
				yield return null;
			}
		}

		/// <summary>
		/// Set local variables that Appirater was going to use to null, through JNI call
		/// <summary>
		private static void resetUserRateAppSettings()
		{
			if(debugOn)
			{
				Debug.Log("Reset the users Appirater settings. Old = " + (string)Prefs.RateMyAppLastSeenClientVersion + ", New = 1.66.1.3311");
			}

			Prefs.RateMyAppLastSeenClientVersion.Set("1.66.1.3311");
			Prefs.RateMyAppLoginsSinceUpdate.Set(0);

			_ResetUserRateAppStatus(getLocalizedMessageStrings());
		}
		#endif

		/// <summary>
		/// Pops the Appirater dialog if the user has not seen it yet
		/// <summary>
		public static IEnumerator ShowRateDialogIfNotSeen()
		{
			#if UNITY_ANDROID
			loggedIn = true;
			if(!(bool)Prefs.RateMyAppHasSeen)
			{
				yield return popAppiraterMessage();
				if(_DidOptToRemindLater())
				{
					resetUserRateAppSettings();
				}
				else
				{
					Prefs.RateMyAppLoginsSinceUpdate.Set(numberOfLoginsUntilPrompt);
				}
			}
			#else
			yield break;
			#endif
		}
		/// <summary>
		/// Updates the login count since the last game update.
		/// <summary>
		public static IEnumerator UpdateLoginCount()
		{
			#if UNITY_ANDROID
			string version = (string)Prefs.RateMyAppLastSeenClientVersion;
			if(!version.Equals("1.66.1.3311"))
			{
				resetUserRateAppSettings();
			}
			else
			{
				if(debugOn)
				{
					Debug.Log("Version check passed");
				}
			}

			if(!loggedIn)
			{
				loggedIn = true;
				int logins = (int)Prefs.RateMyAppLoginsSinceUpdate + 1;
				Prefs.RateMyAppLoginsSinceUpdate.Set(logins);
				if(debugOn)
				{
					Debug.Log("Logins since update = " + logins);
				}

				if(logins == numberOfLoginsUntilPrompt)
				{
					yield return popAppiraterMessage();
					if(_DidOptToRemindLater())
					{
						resetUserRateAppSettings();
					}
				}
			}
			#else
			yield break;
			#endif
		}

		/// <summary>
		/// Gets the body text.
		/// </summary>
		/// <returns>The body text.</returns>
		public static string getBodyText()
		{
			return L.LT("common.ratetheapp.body");
		}

		/// <summary>
		/// Gets the no thanks text.
		/// </summary>
		/// <returns>The no thanks text.</returns>
		public static string getNoThanksText()
		{
			return L.LT("common.ratetheapp.button.nothanks");
		}

		/// <summary>
		/// Gets the remind me later text.
		/// </summary>
		/// <returns>The remind me later text.</returns>
		public static string getRemindMeLaterText()
		{
			return L.LT("common.ratetheapp.button.later");
		}

		/// <summary>
		/// Gets the rate the app test.
		/// </summary>
		/// <returns>The rate the app test.</returns>
		public static string getRateTheAppText()
		{
			return L.LT("common.ratetheapp.button.rate");
		}

		/// <summary>
		/// Gets the localized message strings.
		/// </summary>
		/// <returns>The localized message strings.</returns>
		public static string getLocalizedMessageStrings()
		{
			return string.Format("dialogHeader={0}&dialogBody={1}&dialogRateNowButton={2}&dialogRateLaterButton={3}&dialogNoThanksButton={4}", L.LT("common.ratetheapp.header"),getBodyText(),getRateTheAppText(),getRemindMeLaterText(),getNoThanksText());
		}
	}
}
