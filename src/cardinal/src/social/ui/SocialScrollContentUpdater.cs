/*
 * Makes the serialized RectTransform the ScrollRect's content whenever UpdateScrollRectContent is
 * called.
 */
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.social.ui
{
	public class SocialScrollContentUpdater : MonoBehaviour
	{
		[SerializeField]
		private ScrollRect scrollRect;

		[SerializeField]
		private RectTransform rectTransform;

		public void UpdateScrollRectContent()
		{
			scrollRect.content = rectTransform;
		}
	}
}
