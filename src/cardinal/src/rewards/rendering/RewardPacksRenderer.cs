/*
 * Shows pack artwork sized to the number of packs earned.
 */
using cardinal.src.rewards.data;
using UnityEngine;

namespace cardinal.src.rewards.rendering
{
	public class RewardPacksRenderer : Subscriber<InternalRewardType>
	{
		[SerializeField]
		private GameObject singlePack;

		[SerializeField]
		private GameObject[] multiPackImages;

		protected override void start()
		{
			base.start();
			// Every image starts hidden, so nothing shows until a Pack model arrives.
			singlePack.SetActive(false);
			for (int i = 0; i < multiPackImages.Length; ++i) {
				multiPackImages[i].SetActive(false);
			}
		}

		protected override void modelChanged()
		{
			// One pack shows the single image; more packs show the first N multi-pack images. For
			// example, a value of 3 with 5 images activates indices 0 to 2. Other reward types
			// leave the images untouched.
			if (model.Value == InternalRewardType.Type.Pack) {
				AmountEarned packAmount = data.GetOne<AmountEarned>();
				singlePack.SetActive(packAmount.Value == 1);
				for (int i = 0; i < multiPackImages.Length; ++i) {
					multiPackImages[i].SetActive(packAmount.Value > 1 && i < packAmount.Value);
				}
			}
		}
	}
}
