/*
 * Reward definition carrying an image string, read from the JSON field "image".
 */
using solnerex.core.products;
using JsonFx.Json;

namespace cardinal.src.products
{
	internal class DiscReward : RewardDefinition
	{
		[JsonName("image")]
		public string Image;

		public DiscReward(string image)
		{
			this.Image = image;
		}
	}
}
