/*
 * Incoming network message with reward definitions and a context string; ShowRewardNotiIfNeeded
 * reads both and picks the rewards header from the context.
 */
using core.data.JSON;
using solnerex.core.notifications.messages.incoming;
using solnerex.core.products;
using JsonFx.Json;
using System.Collections.Generic;
using UnityEngine;

namespace cardinal.src.rewards.messages.incoming
{
	[SolnerexJsonMessage(isBalence: false)]
	public class HaveSomeRewards : NetworkMessageEvent
	{
		[JsonName("rewards")]
		public List<RewardDefinition> Rewards;

		[JsonName("context")]
		public string Context;

		public HaveSomeRewards() { }
	}
}
