/*
 * Reward data holding only the type of promo code granted.
 */
using solnerex.core.data.composition;
using UnityEngine;

namespace cardinal.src.rewards.data
{
	public class RewardPromoCode : DataComponent
	{
		public readonly string CodeType;

		public RewardPromoCode(string codeType)
		{
			this.CodeType = codeType;
		}
	}
}
