/*
 * A thin static bridge to Android Java code. Most methods fetch the current activity from
 * UnityPlayer.currentActivity and call a same-named method on it. The two remount methods instead
 * call static methods of the ObbLoader Java class. Nothing is cached: each call builds new Java
 * proxies, so these work only on Android where those Java members exist.
 */
using UnityEngine;

namespace cardinal.preload.android {
	internal static class Obb  {

         public static string GetObbExpansionPath()
        {
            var results = string.Empty;
            AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject activity = playerClass.GetStatic<AndroidJavaObject>("currentActivity");// Get your Unity activity
            results = activity.Call<string>("GetObbExpansionPath");
            return results;
        }

        public static int GetBundleVersionNumber()
        {
            // 0 is only the initial value; the Java call's result replaces it.
            int result = 0;
            AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject activity = playerClass.GetStatic<AndroidJavaObject>("currentActivity");// Get your Unity activity
            result = activity.Call<int>("GetBundleVersionNumber");
            return result;

        }


		public static void ForceUnityRemountOfObb() {

            AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject activity = playerClass.GetStatic<AndroidJavaObject> ("currentActivity");// Get your Unity activity
            var obbLoader = new AndroidJavaClass("com.sylevia.cardinal.ObbLoader");
            // Launch receives the activity as its only argument.
            obbLoader.CallStatic("Launch", new object[] { activity });
            


		}

        public static void ForceUnityNormalRemountOfObb()
        {
            var obbLoader = new AndroidJavaClass("com.sylevia.cardinal.ObbLoader");
            // NormalLaunch takes no arguments, so no activity lookup is needed here.
            obbLoader.CallStatic("NormalLaunch");                       
        }


        public static void CreateObbPath()
        {
            AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject activity = playerClass.GetStatic<AndroidJavaObject>("currentActivity");// Get your Unity activity
            activity.Call("CreateObbPath");

        }

        public static bool DoesObbExist( string path)
        {
            bool result = false;
            AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject activity = playerClass.GetStatic<AndroidJavaObject>("currentActivity");// Get your Unity activity
            // The path is passed through unchanged, and the Java side decides whether it exists.
            result = activity.Call<bool>("DoesObbExist", path);
            return result;
        }



	}
}
