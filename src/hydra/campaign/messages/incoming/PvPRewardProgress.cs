/*
 * JSON message carrying PvP reward progress, the amount required and the reward asset. UNEXPECTED
 * is the enum's zero value.
 */
using System;

using JsonFx.Json;

namespace hydra.campaign.messages.incoming
{
	public class PvPRewardProgress
	{
		[JsonName("progress")]
		public int Progress;
		[JsonName("required")]
		public int Required;
		[JsonName("rewardAsset")]
		public Assets RewardAsset;

		public enum Assets
		{
			UNEXPECTED,
			BookAndBag,
			Book
		}
	}
}
