/*
 * Turns a game-completed message into reward batches ready for display. The constructor runs three
 * passes in turn: game rewards, then experience level-up rewards, then quest and achievement
 * deltas. Each pass fills its own private batch list, and the constructor then joins those lists
 * in a fixed display order. The game-rewards pass must run first, because it yields the difficulty
 * unlock that the quest pass uses and it assigns Any, HasQuestUnlock and ProgressionOffer
 * outright. Later passes can only set Any to true or replace ProgressionOffer. Unlock rewards are
 * also exposed apart from the batches.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

using cardinal.src.cardProgression;

using cardinal.src.match.commands.rewards;
using cardinal.src.products;
using cardinal.src.rewards.data;

using solnerex.core.archetypes;
using solnerex.core.products;

using hydra.adventure;
using hydra.dailyGoals;
using hydra.enums;
using hydra.match.messages;

using solnerex.core.localization;
using UnityEngine;


public class MatchRewardsModel {
	
	public readonly ReadOnlyCollection<RewardBatch> Batches;
	public readonly ReadOnlyCollection<UnlockGranted> UnlockRewards;
	public readonly bool HasQuestUnlock;
	public readonly CardProgressionOffer ProgressionOffer;
	public readonly hydra.campaign.messages.incoming.CampaignChoiceMoment CampaignChoice;
	/// <summary>
	/// True when at least one reward, or some guild quest completion or progress, was found;
	/// achievement deltas alone leave it false.
	/// </summary>
	public readonly bool Any;
	
	/// <summary>
	/// Per-category lists that the parse passes fill and addToBatchesInOrder merges; each pass adds
	/// at most one batch to each list.
	/// </summary>
	private List<RewardBatch> titleRewardBatches = new List<RewardBatch>();
	private List<RewardBatch> levelUpBatches = new List<RewardBatch>();
	private List<RewardBatch> gameRewardBatches = new List<RewardBatch>();
	private List<RewardBatch> unlockRewardBatches = new List<RewardBatch>();
	
	public MatchRewardsModel(HydraGameCompleted message) {
		// These defaults stand when GameRewards is null, because parseGameRewards is then skipped.
		Any = false;
		HasQuestUnlock = false;
		List<RewardBatch> batches = new List<RewardBatch>();
		List<UnlockGranted> unlockRewards = new List<UnlockGranted>();
		
		AIDifficulties? difficultyUnlock = null;
		if (message.GameRewards != null) {
			// The out arguments bind straight to the readonly fields, which is allowed only inside
			// the constructor.
			parseGameRewards(message, unlockRewards, gameRewardBatches, out difficultyUnlock, out Any, out HasQuestUnlock, out ProgressionOffer);
		}
		
		if (message.ExperienceGained != null && message.ExperienceGained.Rewards != null) {
			// Runs after the game-rewards pass, so a level-up offer found here replaces any offer
			// taken from a game-reward chest.
			parseLevelUpRewards(message, ref Any, ref ProgressionOffer);
		}
		
		if (message.QuestDeltas != null) {
			// difficultyUnlock becomes a batch only inside this pass, so a difficulty unlock shows
			// only when QuestDeltas is non-null.
			parseQuestAndTitleRewards(message, difficultyUnlock, ref Any);
		}
		
		
		// Batches follows the fixed category order, not the order of the passes.
		addToBatchesInOrder(batches);
		Batches = batches.AsReadOnly();
		UnlockRewards = unlockRewards.AsReadOnly();

		CampaignChoice = message.CampaignChoice;
	}
	
	/// <summary>
	/// Guild quest completion or progress sets Any. Each completed achievement adds one title
	/// reward to a single titles batch, without touching Any. Unknown delta types are only logged.
	/// The ref Any parameter is the constructor's field passed through.
	/// </summary>
	private void parseQuestAndTitleRewards(HydraGameCompleted message, AIDifficulties? difficultyUnlock, ref bool Any) {
		List<RewardComponent> titleRewards = new List<RewardComponent>();
		foreach (GuildQuestDelta delta in message.QuestDeltas) {
			if (delta is GuildQuestCompleted) {
				Any = true;
			}
			else if (delta is HydraAchievementCompleted) {
				HydraAchievementCompleted completed = (HydraAchievementCompleted)delta;
				titleRewards.Add(RewardComponent.Create(new AchievementTitleData(completed.ID), completed.NewQuestAvailable));
			}
			else if (delta is GuildQuestProgressed) {
				Any = true;
			}
			else {
				Debug.LogWarning("Unexpected delta: " + delta);
			}
		}

		if (!CollectionUtil.IsEmpty(titleRewards)) {
			titleRewardBatches.Add(new RewardBatch {
				Stinger = new GenericRewardsStinger((LocalizedString)"RewardsStinger.TitlesEarned"),
				Rewards = titleRewards.AsReadOnly()
			});
		}
		
		// This batch carries no reward components and only its stinger names the difficulty. For
		// example, an AIExpert unlock from the game pass arrives here as Hard.
		if (difficultyUnlock.HasValue) {
			unlockRewardBatches.Add(new RewardBatch {
				Stinger = new GenericRewardsStinger(new LocalizedString("RewardsStinger.DifficultyUnlocked", EnumUtil.LocalizeValue(difficultyUnlock.Value))),
				Rewards = new List<RewardComponent>().AsReadOnly()
			});
		}
	}
	
	/// <summary>
	/// Only the first element of a chest is inspected. If that element is a LevelUpReward, the
	/// chest is shown as that level-up reward alone and supplies ProgressionOffer. Any other
	/// non-empty chest is shown whole. Chests with null or empty contents are dropped. Rewards that
	/// are not chests are shown as they are.
	/// </summary>
	private void parseLevelUpRewards(HydraGameCompleted message, ref bool Any, ref CardProgressionOffer ProgressionOffer) {
		List<RewardComponent> levelUpRewards = new List<RewardComponent>();
		for (int i = 0; i < message.ExperienceGained.Rewards.Length; i++) {
			RewardDefinition reward = message.ExperienceGained.Rewards[i];

			ChestReward cr = reward as ChestReward;
			if (cr != null) {
				if (cr.Rewards != null && cr.Rewards.Length > 0) {
					Any = true;
					if (cr.Rewards[0] is hydra.products.LevelUpReward) {
						var x = (hydra.products.LevelUpReward) cr.Rewards[0];
						ProgressionOffer = new CardProgressionOffer(x.CardProgressionOffer);
						levelUpRewards.Add(RewardComponent.Create(x));
					}
					else {
						levelUpRewards.Add(RewardComponent.Create(cr));
						Any = true;
					}
				}
				
			}
			else {
				levelUpRewards.Add(RewardComponent.Create(reward));
				Any = true;
			}
		}

		if (!CollectionUtil.IsEmpty(levelUpRewards)) {
			levelUpBatches.Add(new RewardBatch {
				Stinger = new GenericRewardsStinger((LocalizedString)"RewardsStinger.LevelUpRewards"),
				Rewards = levelUpRewards.AsReadOnly()
			});
		}
	}

	/// <summary>
	/// Being static, it reports only through its out parameters and the two lists, which the
	/// constructor binds to its readonly fields and its game batch list. Unlock rewards go to
	/// unlockRewards, not to the game batch. Chests stay whole here even when their first element
	/// is a LevelUpReward, which only adds its progression offer.
	/// </summary>
	private static void parseGameRewards(HydraGameCompleted message, List<UnlockGranted> unlockRewards, 
		List<RewardBatch> gameRewardBatches,
		out AIDifficulties? difficultyUnlock, out bool any, out bool hasQuestUnlock, 
		out CardProgressionOffer progressionOffer) {
		// Out parameters must be assigned before returning; these give the false and null results
		// when nothing matches.
		difficultyUnlock = null;
		any = false;
		hasQuestUnlock = false;
		progressionOffer = null;

		List<RewardComponent> gameRewards = new List<RewardComponent>();

		for (int i = 0; i < message.GameRewards.Length; i++) {
			RewardDefinition reward = message.GameRewards[i];

			if (reward is UnlockReward) {
				UnlockGranted unlockGranted = new UnlockGranted((UnlockReward)reward);
				unlockRewards.Add(unlockGranted);
				any = true;
				// Other unlock types only set any. If several AI unlocks arrive, the last one
				// decides: AIExpert then AIAdept yields Medium.
				switch (unlockGranted.Unlock) {
					case UnlockType.Quest:
						hasQuestUnlock = true;
						break;
					case UnlockType.AIAdept:
						difficultyUnlock = AIDifficulties.Medium;
						break;
					case UnlockType.AIExpert:
						difficultyUnlock = AIDifficulties.Hard;
						break;
				}
			}
			else if (reward is ChestReward) {
				ChestReward cr = (ChestReward) reward;

				if (cr.Rewards != null && cr.Rewards.Length > 0) {
					// As in the level-up pass, a non-empty chest sets any.
					any = true;
					if (cr.Rewards[0] is hydra.products.LevelUpReward) {
						var x = (hydra.products.LevelUpReward) cr.Rewards[0];
						progressionOffer = new CardProgressionOffer(x.CardProgressionOffer);
					}
					gameRewards.Add(RewardComponent.Create(cr));
				}
			}
			else {
				gameRewards.Add(RewardComponent.Create(reward));
				any = true;
			}
		}

		// With no qualifying rewards, no game batch is added at all.
		if (gameRewards.Count > 0) {
			gameRewardBatches.Add(new RewardBatch {
				Stinger = new GenericRewardsStinger((LocalizedString)"RewardsStinger.GameRewards"),
				Rewards = gameRewards.AsReadOnly()
			});	
		}
	}
	
	/// <summary>
	/// Concatenates titles, then level-up, then game rewards, then difficulty unlocks; this is the
	/// order Batches exposes.
	/// </summary>
	private void addToBatchesInOrder(List<RewardBatch> batches) {
		foreach (RewardBatch batch in titleRewardBatches) {
			batches.Add(batch);
		}
		foreach (RewardBatch batch in levelUpBatches) {
			batches.Add(batch);
		}
		foreach (RewardBatch batch in gameRewardBatches) {
			batches.Add(batch);
		}
		foreach (RewardBatch batch in unlockRewardBatches) {
			batches.Add(batch);
		}
	}
}
