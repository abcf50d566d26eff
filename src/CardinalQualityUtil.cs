/*
 * Picks a graphics quality tier from the Android device year reported by the current activity. It
 * then applies that tier together with a shader LOD cap, anti-aliasing and shadow settings. Apply
 * resolves Auto through AutoDetectSettings first, so every later step sees a concrete tier.
 * UseLowFillrateFallback queries the same device year again and uses a lower cutoff.
 */
using UnityEngine;
using hydra.enums;
using solnerex.core;
using solnerex.core.video;
public static class CardinalQualityUtil
{
    /*
	 * referred from http://www.everymobilespec.com
	 * currently we are basing this on android deviceyear
	 * later, we can add more parameters to improve accuracy
	 */
    public static QualitySetting AutoDetectSettings()
    {
        QualitySetting chosenQuality;
        int deviceYear = 0;

        using (AndroidJavaClass unityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
			using (AndroidJavaObject ajo = unityClass.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				deviceYear = ajo.Call<int>("getDeviceYear");
			}
        }

        // Years up to 2013 and -1 map to Low, and 2014 maps to Medium. Every other value maps to
        // High, including years after 2016 and 0. For example, 2013 gives Low and 2014 gives
        // Medium.
        switch (deviceYear)
        {
			// -1 is when unknown deviceyear
            case -1:
            case 2008:
            case 2009:
            case 2010:
            case 2011:
            case 2012:
            case 2013:
                chosenQuality = QualitySetting.Low;
                break;
            case 2014:
                chosenQuality = QualitySetting.Medium;
                break;

            case 2015:
            case 2016:
            default:
                chosenQuality = QualitySetting.High;
                break;
        }

        // Fullscreen is forced every time auto-detection runs, whichever tier is chosen.
        Screen.fullScreen = true;
        Debug.LogFormat("::AutoQuality:: = {0} based on Android.DeviceYear = {1}", chosenQuality, deviceYear);
        return chosenQuality;
    }
    public static void Apply(QualitySetting quality)
    {
        if (quality == QualitySetting.Auto)
        {
            quality = AutoDetectSettings();
        }
        QualityUtil.Apply((int)quality);
        int maximumLod;

		// Caps shader LOD per tier: Low gets 250, and Medium gets 300, or 250 on mobile. High or
		// any other value is left uncapped at int.MaxValue.
		switch(quality)
		{
			case QualitySetting.Low:
				maximumLod = 250;
                break;
			case QualitySetting.Medium:
				maximumLod = 300;
                if (Application.isMobilePlatform)
                {
                    maximumLod = 250;
                }
				break;
            default:
                maximumLod = int.MaxValue;                
                break;
        }

		// On 4K screens anti-aliasing is turned off, whatever the tier.
		if(solnerex.core.video.ScreenResolutionUtil.Is4K)
		{
			QualitySettings.antiAliasing = 0;
        }

		// Writes only on a change, so repeated Apply calls with the same tier leave the global
		// value untouched.
		if(Shader.globalMaximumLOD != maximumLod)
		{
			Shader.globalMaximumLOD = maximumLod;
		}

        DisableShadowsIfNeeded();
    }

	/// <summary>
	/// Unlike the Low quality cutoff, 2013 is excluded here. A 2013 device gets Low quality but
	/// this returns false, while -1 or 2012 return true.
	/// </summary>
	public static bool UseLowFillrateFallback {
		get{
            bool needFilrate = false;

			int deviceYear = 0;
			using (AndroidJavaClass unityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject ajo = unityClass.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					deviceYear = ajo.Call<int>("getDeviceYear");
				}
			}

			switch (deviceYear)
			{
                case -1:
                case 2008:
                case 2009:
                case 2010:
                case 2011:
                case 2012:
					needFilrate = true;
                    break;
			}
            return needFilrate;
		}
	}
    /// <summary>
    /// Disables shadows on every call, whatever tier was applied.
    /// </summary>
    public static void DisableShadowsIfNeeded()
    {
        QualitySettings.shadows = ShadowQuality.Disable;
    }
}
