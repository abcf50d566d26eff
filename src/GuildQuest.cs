/*
 * Holds one guild quest's progress and rewards as a versioned model. It is created from serialized
 * quest info and refreshed in place by merging a newer copy with the same ID. Progress setters
 * bump the version, which the cached percentage checks before it recomputes. Currency and
 * archetype rewards are parsed lazily from the raw definitions once the archetype registry is
 * initialized, and they are reparsed whenever the registry's version changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

using solnerex.core.achievements;
using solnerex.core.archetypes;
using solnerex.core.ids;
using solnerex.core.localization;
using solnerex.core.products;

using hydra.dailyGoals;

public class GuildQuest : VersionedModel
{
	public readonly AchievementID ID;
	public readonly string Guild;
	private LocalizableText description;
	private int currentProgress;
	private int maxProgress;
	private int? currencyType;
	private int currencyAmount;
	private readonly List<RewardDefinition> rewards = new List<RewardDefinition>();
	private ArchetypeComponent archetypeReward;
	private float progressPercent;

	private GuildQuest(AchievementID id, string guild, LocalizableText description,
		int previousProgress, int currentProgress, int maxProgress, IEnumerable<RewardDefinition> rewards)
	{
		ID = id;
		Guild = guild;
		this.description = description;
		this.previousProgress = previousProgress;
		this.currentProgress = currentProgress;
		this.maxProgress = maxProgress;
		this.rewards = rewards.ToList();
	}

	public static GuildQuest FromSerializable(SerializableGuildQuestInfo info)
	{
		return new GuildQuest(info.ID, info.Guild, info.Description, info.PreviousProgress, info.CurrentProgress, info.MaxProgress, info.Reward);
	}

	public LocalizableText Description
	{
		get { return description; }
		private set { description = value; }
	}

	/// <summary>
	/// Starts at -1 until the constructor assigns the serialized value.
	/// </summary>
	private int previousProgress = -1;
	public int PreviousProgress {
		get {
			return previousProgress;
		}
		private set {
			previousProgress = value;
			markDirty();
		}
	}

	public int CurrentProgress
	{
		get { return currentProgress; }
		private set
		{
			currentProgress = value;
			markDirty();
		}
	}

	public int MaxProgress
	{
		get { return maxProgress; }
		private set
		{
			maxProgress = value;
			markDirty();
		}
	}

	public int? CurrencyType
	{
		get { parseRewardIfNeeded(); return currencyType; }
	}

	public int CurrencyAmount
	{
		get { parseRewardIfNeeded(); return currencyAmount; }
	}

	public ArchetypeComponent ArchetypeReward
	{
		get { parseRewardIfNeeded(); return archetypeReward; }
	}

	public float ProgressPercent
	{
		get { updatePercent(); return progressPercent; }
	}

	public void UpdateWith(GuildQuest other)
	{
		if (other == null)
		{
			throw new ArgumentNullException();
		}
		if (other.ID != ID)
		{
			throw new ArgumentException("IDs do not match.");
		}
		CurrentProgress = other.CurrentProgress;
		Description = other.Description;
		MaxProgress = other.MaxProgress;
		rewards.Clear();
		rewards.AddRange(other.rewards);
		// Resetting the cached version makes the next parse treat the new reward list as stale.
		cachedRewards = 0;
		parseRewardIfNeeded();
	}

	private Archetypes archetypes;
	private ulong cachedRewards;

	private void parseRewardIfNeeded()
	{
		// The registry is looked up on first use and reused after that.
		if (archetypes == null)
		{
			solnerex.core.Finder.FindOrThrow(out archetypes);
		}
		// Rewards are rebuilt from scratch whenever the registry's version differs from the
		// version last parsed against.
		if (archetypes.Initialized && cachedRewards != archetypes.Version)
		{
			cachedRewards = archetypes.Version;
			archetypeReward = null;
			currencyType = null;
			currencyAmount = 0;
			foreach (var reward in RewardUtil.ParseRewardsGranted(rewards))
			{
				if (reward is GoldGranted)
				{
					// A quest may carry only one currency, so gems after gold (or gold after gems)
					// are logged and skipped. Repeated grants of the same currency add up: gold 50
					// and gold 25 give 75.
					if (currencyType.HasValue && currencyType.Value != hydra.enums.CurrencyNames.Gold)
					{
						Debug.LogError("Quest gives multiple currencies: " + ID);
						continue;
					}
					currencyType = hydra.enums.CurrencyNames.Gold;
					currencyAmount += ((GoldGranted)reward).Amount;
				}
				else if (reward is GemsGranted)
				{
					if (currencyType.HasValue && currencyType.Value != hydra.enums.CurrencyNames.SoulGems)
					{
						Debug.LogError("Quest gives multiple currencies: " + ID);
						continue;
					}
					currencyType = hydra.enums.CurrencyNames.SoulGems;
					currencyAmount += ((GemsGranted)reward).Amount;
				}
				else if (reward is ArchetypeGranted)
				{
					archetypeReward = ((ArchetypeGranted)reward).Archetype;
					// This weirdness is just in case
					currencyType = hydra.enums.CurrencyNames.Gold;
				}
				else
				{
					Debug.LogWarning("Unexpected reward: " + reward.GetType());
				}
			}
			// Bumping the version lets observers notice the new rewards.
			markDirty();
		}
		else if (cachedRewards == 0)
		{
			Debug.LogError("Could not parse rewards: Archetypes not Initialized!");
		}
	}

	private ulong cachedPercentVersion;

	private void updatePercent()
	{
		if (cachedPercentVersion != Version)
		{
			cachedPercentVersion = Version;
			// A maximum of zero or less gives 0 instead of dividing by zero. Otherwise the ratio
			// is clamped to 0..1: 3 of 4 gives 0.75, and 5 of 4 gives 1.
			if (MaxProgress <= 0)
			{
				progressPercent = 0;
			}
			else
			{
				progressPercent = Mathf.Clamp01((float)CurrentProgress / MaxProgress);
			}
		}
	}
}
