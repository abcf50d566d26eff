/*
 * Shows the sprite under dialogIcons named by the data's DialogIconData. It falls back to
 * dialogIcons/default when that component is absent or its name is empty. The image starts hidden
 * and stays hidden whenever loading returns no sprite.
 */
using cardinal.src.dialogs.dataComponents;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.dialogs
{
	[RequireComponent(typeof( Image ))]
	public class DialogIconRenderer : Subscriber
	{
		private Image image;

		private void Awake()
		{
			image = GetComponent<Image>();
			image.enabled = false;
		}

		protected override void dataChanged()
		{
			DialogIconData dialogIcon;
			if (data.TryGetOne(out dialogIcon) && !string.IsNullOrEmpty(dialogIcon.Icon))
			{
				image.sprite = Resources.Load<Sprite>(string.Format("dialogIcons/{0}", dialogIcon.Icon));
			}
			else
			{
				image.sprite = Resources.Load<Sprite>("dialogIcons/default");
			}
			
			image.enabled = image.sprite != null;
		}
	}
}
