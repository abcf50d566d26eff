using System;
using System.Collections.Generic;
using UnityEngine;

namespace solnerex.core.platform
{
	/// <summary>
	/// The RectTransform layout to use on some platforms: ApplyAdjustment sets the anchors,
	/// position and size given for the current platform, and leaves the transform as authored
	/// on platforms that have none.
	/// </summary>
	[Serializable]
	public class PlatformDependentRectTransformAdjustment
	{
		[Serializable]
		public struct PlatformRect
		{
			[PlatformProperty]
			public uint Platform;
			public Vector2 AnchorMin;
			public Vector2 AnchorMax;
			public Vector2 AnchoredPosition;
			public Vector2 SizeDelta;
		}

		[SerializeField]
		List<PlatformRect> platformRects = new List<PlatformRect>();

		public void ApplyAdjustment(GameObject target)
		{
			var rectTransform = target.GetComponent<RectTransform>();
			foreach (var platformRect in platformRects)
			{
				if (platformRect.Platform == PlatformUtil.CurrentPlatform)
				{
					rectTransform.anchorMin = platformRect.AnchorMin;
					rectTransform.anchorMax = platformRect.AnchorMax;
					rectTransform.anchoredPosition = platformRect.AnchoredPosition;
					rectTransform.sizeDelta = platformRect.SizeDelta;
					return;
				}
			}
		}
	}
}
