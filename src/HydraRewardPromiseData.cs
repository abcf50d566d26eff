using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using solnerex.core.attributes;
using solnerex.core.products;
using solnerex.core.data.composition;

/// <summary>
/// Parses reward promises lazily from the reward attribute and caches per-kind flags until that
/// attribute's version changes.
/// </summary>
public class HydraRewardPromiseData : VersionedDataComponent
{	
	readonly IAttribute<RewardDefinition[]> rewards;
	readonly List<RewardPromise> promises = new List<RewardPromise>();
	
	public HydraRewardPromiseData(IAttribute<RewardDefinition[]> rewards)
	{
		this.rewards = rewards;
		_Promises = new ReadOnlyCollection<RewardPromise>(promises);
	}
	
	readonly ReadOnlyCollection<RewardPromise> _Promises;
	
	public ReadOnlyCollection<RewardPromise> Promises
	{
		get
		{
			updatePromises();
			return _Promises;
		}
	}
	
	public override ulong Version
	{
		get { return base.Version + rewards.Version; }
	}
	
	ulong cachedPromises;
	
	/// <summary>
	/// Rebuilds only on a version change. A null reward value leaves every flag false and the gold
	/// amount null.
	/// </summary>
	void updatePromises()
	{
		if (cachedPromises != rewards.Version)
		{
			cachedPromises = rewards.Version;
			promises.Clear();
			
			hasCardReward = false;
			hasDeckReward = false;
			hasGoldReward = false;
			hasPackReward = false;
			goldAmount = null;
			
			if (rewards.Value != null)
			{
				promises.AddRange(RewardUtil.ParseRewardPromises(rewards.Value));
				foreach (var p in promises)
				{
					// Each promise sets only the first matching kind; the order is card, deck,
					// pack, then gold.
					if (p as CardPromise != null)
					{
						hasCardReward = true;
					}
					else if (p as DeckPromise != null)
					{
						hasDeckReward = true;
					}
					else if (p as PackPromise != null)
					{
						hasPackReward = true;
					}
					else
					{
						var gold = p as GoldPromise;
						if (gold != null)
						{
							hasGoldReward = true;
							// With several gold promises, the last one's amount wins and amounts
							// are not summed.
							goldAmount = gold.Amount;
						}
					}
				}
			}
		}
	}
	
	bool hasGoldReward;
	bool hasPackReward;
	bool hasDeckReward;
	bool hasCardReward;
	
	int? goldAmount;
	
	/// <summary>
	/// Gets a value indicating whether this instance has a gold reward.
	/// Do not call this from cache functions, because it will have the side-effect of updating the reward cache, possibly with bad rewards.
	/// </summary>
	/// <value><c>true</c> if this instance has a gold reward; otherwise, <c>false</c>.</value>
	public bool HasGoldReward
	{
		get { updatePromises(); return hasGoldReward; }
	}
	
	/// <summary>
	/// Gets a value indicating whether this instance has a pack reward.
	/// Do not call this from cache functions, because it will have the side-effect of updating the reward cache, possibly with bad rewards.
	/// </summary>
	/// <value><c>true</c> if this instance has a pack reward; otherwise, <c>false</c>.</value>
	public bool HasPackReward
	{
		get { updatePromises(); return hasPackReward; }
	}
	
	/// <summary>
	/// Gets a value indicating whether this instance has a deck reward.
	/// Do not call this from cache functions, because it will have the side-effect of updating the reward cache, possibly with bad rewards.
	/// </summary>
	/// <value><c>true</c> if this instance has a deck reward; otherwise, <c>false</c>.</value>
	public bool HasDeckReward
	{
		get { updatePromises(); return hasDeckReward; }
	}
	
	/// <summary>
	/// Gets a value indicating whether this instance has a card reward.
	/// Do not call this from cache functions, because it will have the side-effect of updating the reward cache, possibly with bad rewards.
	/// </summary>
	/// <value><c>true</c> if this instance has a card reward; otherwise, <c>false</c>.</value>
	public bool HasCardReward
	{
		get { updatePromises(); return hasCardReward; }
	}
	public int? GoldAmount
	{
		get { updatePromises(); return goldAmount; }
	}
}
