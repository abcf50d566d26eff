/*
 * Shows the sprite under dialogImages named by the data's DialogImageData, or dialogImages/default
 * when the component is missing or its name is empty. The image is hidden from Awake on and shown
 * only once a sprite actually loads.
 */
using cardinal.src.dialogs.dataComponents;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.dialogs
{
	[RequireComponent(typeof( Image ))]
	public class DialogImageRenderer : Subscriber
	{
		private Image image;

		private void Awake()
		{
			image = GetComponent<Image>();
			image.enabled = false;
		}

		protected override void dataChanged()
		{
			DialogImageData dialogImage;
			if (data.TryGetOne(out dialogImage) && !string.IsNullOrEmpty(dialogImage.Image))
			{
				image.sprite = Resources.Load<Sprite>(string.Format("dialogImages/{0}", dialogImage.Image));
			}
			else
			{
				image.sprite = Resources.Load<Sprite>("dialogImages/default");
			}
			
			image.enabled = image.sprite != null;
		}
	}
}
