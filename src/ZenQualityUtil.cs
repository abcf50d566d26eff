/*
 * Applies a quality level. Auto is first resolved through an Android call that reports the device
 * year, then the level goes to the general quality utility and the shader LOD ceiling is set to
 * match.
 */
using hydra.enums;

using UnityEngine;

using solnerex.core.settings;
using solnerex.core.settings.playerPrefs.definitions;
using solnerex.core.video;

using zen.src.preferences;

/// <summary>
/// Utility class to apply quality settings for zen.
/// </summary>
public static class ZenQualityUtil {
	public static QualitySetting AutoDetectSettings() {
		int deviceYear = 0;

		using(AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
			using(AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity")) {
				deviceYear = currentActivity.Call<int>("getDeviceYear");
			}
		}

		// Years before 2013 map to Low, 2013 maps to Medium, and 2014 or later maps to High.
		if(deviceYear < 2013) {
			return QualitySetting.Low;
		} else if(deviceYear < 2014) {
			return QualitySetting.Medium;
		} else {
			return QualitySetting.High;
		}	
	}

	/// <summary>
	/// Apply the specified the specified quality level
	/// </summary>
	/// <param name="quality">Quality level to apply.</param>
	public static void Apply(QualitySetting quality) {
		if(quality == QualitySetting.Auto) {
			quality = AutoDetectSettings();
		}

		// The enum's numeric value is passed as the quality index, so its order must match the
		// configured quality levels.
		QualityUtil.Apply((int) quality, true);

		int lod;
		switch(quality) {
			case QualitySetting.Low:
				lod = 250;
				break;
			case QualitySetting.Medium:
				lod = 300;
				break;
			default:
				lod = int.MaxValue;
				break;
		}

		if(Shader.globalMaximumLOD != lod) {
			Shader.globalMaximumLOD = lod;
		}
	}
}
