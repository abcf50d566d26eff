/*
 * Instantiates the Resources prefab named prefabName under this object with a zeroed transform and
 * plays the audio "Story2D/" + prefabName. Any exception along the way is logged as a warning
 * instead.
 */
using System;
using UnityEngine;

namespace cardinal.util
{
    public class AnimatedBannerCampaignLoader : MonoBehaviour
	{
		public string BannerFolder = "/GameAssets/animatedBanners/Resources/";
		public void LoadBanner(string prefabName)
		{
			try
			{
				GameObject background = Instantiate(Resources.Load(prefabName, typeof(GameObject))) as GameObject;
				GameObjectUtil.ParentToAndZero(background, gameObject.transform);
				AudioController.Play("Story2D/" + prefabName);
			}
			catch (Exception)
			{
				Debug.LogWarning("Unable to located moGraph: " + prefabName);
			}
		}
	}
}
