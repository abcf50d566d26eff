using UnityEngine;

namespace solnerex.core {
    public static class DeviceTime {
        private const string ERROR_CODE  = "ERR";
        private const string EDITOR_CODE = "EDITOR";

        private static AndroidJavaObject currentActivity;
        private static AndroidJavaObject systemCalendar;
        private static AndroidJavaClass dateClass;

        private static void initAndroidObjects() {
            dateClass = new AndroidJavaClass("android.text.format.DateFormat");

            using(var player = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
                currentActivity = player.GetStatic<AndroidJavaObject>("currentActivity");
            }

            using(var calendar = new AndroidJavaClass("java.util.Calendar")) {
                systemCalendar = calendar.CallStatic<AndroidJavaObject>("getInstance");
            }
        }

        public static string GetDeviceTimeString() {
            string deviceTimeString = ERROR_CODE;

            #if UNITY_EDITOR
                return EDITOR_CODE;
            #else
                if(currentActivity == null) {
                    initAndroidObjects();
                }

                using(var timeFormat = dateClass.CallStatic<AndroidJavaObject>("getTimeFormat", currentActivity)) {
					using(var deviceTime = new AndroidJavaObject("java.util.Date")) {
						deviceTimeString = timeFormat.Call<string>("format", deviceTime);
					}
				}
				return deviceTimeString;
            #endif
        }
    }
}
