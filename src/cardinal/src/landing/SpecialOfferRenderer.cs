/*
 * Fills a special offer prefab's background image, title and description. Both texts are passed
 * through L.LT before display.
 */
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.landing
{
	/// <summary>
	/// Sets and renders the special offer data to the prefab
	/// </summary>
	class SpecialOfferRenderer: MonoBehaviour
	{
		[SerializeField]
		Image backgroundImage = null;

		[SerializeField]
		Text title = null;

		[SerializeField]
		Text description = null;


		/// <summary>
		/// Start blanks all three fields, so a SetData call made before Start runs is cleared.
		/// </summary>
		void Start()
		{
			backgroundImage.sprite = null;

			title.text = string.Empty;
			description.text = string.Empty;
		}


		public void SetData(Sprite backgroundSprite, string titleText, string descriptionText)
		{
			backgroundImage.sprite = backgroundSprite;

			title.text = L.LT(titleText);
			description.text = L.LT(descriptionText);
		}
	}
}
