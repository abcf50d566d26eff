/*
 * Keeps the Image hidden from Awake until SetIsAdvanced is first called, which shows it and picks
 * the advanced or basic sprite.
 */
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.achievements
{
	[RequireComponent(typeof(Image))]
	public class TitleBackerImage : MonoBehaviour
	{
		[SerializeField] private Sprite basicSprite;
		[SerializeField] private Sprite advancedSprite;
		private Image image;

		private void Awake()
		{
			GameObjectUtil.GetComponentOrThrow(this, out image);
			image.enabled = false;
		}
		
		public void SetIsAdvanced(bool value)
		{
			image.enabled = true;
			image.sprite = !value ? basicSprite : advancedSprite;
		}
	}
}
