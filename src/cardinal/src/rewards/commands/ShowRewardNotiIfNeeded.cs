/*
 * Collects reward payloads from the notification service and hands them to the rewards display as
 * a nested command. Known context strings map to fixed localization keys for the header; any other
 * context is itself used as the key.
 */
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.data.composition;
using solnerex.core.localization;
using solnerex.core.notifications;
using solnerex.core.notifications.messages.incoming;
using solnerex.core.products;
using cardinal.src.rewards.data;
using cardinal.src.rewards.messages.incoming;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace cardinal.src.rewards.commands
{
	public class ShowRewardNotiIfNeeded : Command
	{
		public ShowRewardNotiIfNeeded() { }

		/// <summary>
		/// Every unseen rewards notice becomes one batch, headed by its context; the notices are
		/// acknowledged here, and the rewards screen plays only if there was any.
		/// </summary>
		protected override IEnumerator execute()
		{
			var notifications = Finder.FindOrThrow<Notifications>();
			var batches = new List<RewardBatch>();
			// Iterating a copy lets MarkSeen and Acknowledge change the unseen collection inside
			// the loop without breaking the enumeration.
			foreach (var notice in new List<Notification>(notifications.Unseen))
			{
				var rewards = notice.Payload as HaveSomeRewards;
				// Notices with other payloads are skipped and stay unseen.
				if (rewards == null)
				{
					continue;
				}
				batches.Add(new RewardBatch
				{
					Stinger = getStinger(rewards.Context),
					Rewards = new List<RewardComponent>(parseRewards(rewards.Rewards)).AsReadOnly()
				});
				notifications.MarkSeen(notice.ID);
				notifications.Acknowledge(notice);
			}
			if (batches.Count > 0)
			{
				yield return new DisplayRewards(new rendering.RewardsModel(batches));
			}
		}

		private RewardStinger getStinger(string context)
		{
			RewardStinger stinger;
			switch(context)
			{
				case "ChaosArena":
					stinger = new GenericRewardsStinger("adventure.rewards.header");
					break;
				case "DBHPreorder":
					stinger = new GenericRewardsStinger("dbh.preorder.title");
					break;
				case "AsyncTournamentRun":
					stinger = new GenericRewardsStinger("gauntlet.rewards.header");
					break;
				case "AsyncTournamentLeaderboard":
					stinger = new GenericRewardsStinger("gauntlet.rewards.leaderboard_rewards");
					break;
				default:
					// An unknown context is cast and used as the key directly, so a context of
					// "Weekly" becomes the key "Weekly".
					stinger = new GenericRewardsStinger((LocalizedString)context);
					break;
			}

			return stinger;
		}

		private IEnumerable<RewardComponent> parseRewards(IEnumerable<RewardDefinition> rewards)
		{
			foreach (var reward in rewards)
			{
				// Each definition is converted by RewardComponent.Create only when the caller
				// enumerates this sequence.
				yield return RewardComponent.Create(reward);
			}
		}
	}
}
