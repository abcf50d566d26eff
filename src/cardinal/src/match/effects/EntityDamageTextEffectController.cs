using cardinal.src.match.pooling;
using System.Collections.Generic;
using solnerex.core;
using UnityEngine;
using solnerex.core.rendererManagement;
using solnerex.core.rendererManagement.configData;
using solnerex.core.data.composition;
using solnerex.core.match;
using System.Linq;
using solnerex.core.data.providers;
using System;

namespace cardinal.src.match.effects
{
	public class EntityDamageTextEffectController : RenderRequester
	{
		public struct DamageTextData
		{
			public int Amount;
			public bool IsHealing;
			
			public DamageTextData (int amount, bool isHealing)
			{
				this.Amount = amount;
				this.IsHealing = isHealing;
			}
		}
		
		private Queue<DamageTextData> damageQueue = new Queue<DamageTextData>();
		
		// Used by Legacy distribution pattern
		private DamageTextEffectBase[] legacyTextEffects = new DamageTextEffectBase[3];

		// Used by the Fountain distribution pattern
		private List<DamageTextEffectBase> textFountainEffects = new List<DamageTextEffectBase>();
		
		public int QueuedCount { get { return damageQueue.Count; } }
		public int ActiveCount 
		{ 
			get 
			{ 
				int count = 0;
				for (int i = 0; i < legacyTextEffects.Length; ++i)
					if (legacyTextEffects[i] != null) count++;
				return count + textFountainEffects.Where(x => x != null).Count(); 
			} 
		}
		public int TotalCount { get { return QueuedCount + ActiveCount; } }
		
		public DamageTextEffectBase DamageTextEffectPrefab { get; set; }
		public DamageTextEffectBase HealingTextEffectPrefab { get; set; }
		
		public EntityID Entity { get; set; }
		public DataComposition Target { get; set; }
		private System.Nullable<GlobalTransform> lastKnownEntityTransform;
		
		public override int Layer { get { return 4; } }
		
		private bool isPlayer1;
		
		private bool entityDestroyed = false;
		
		public DamageTextEffectDistributor Distributor { get; set; }
		
		private float lastEmitTime;
		
		protected override void start()
		{
			Distributor = this.GetComponent<DamageTextEffectDistributor>();
		}
		
		private int getEffectIndex()
		{
			int activeEffectsIndex = -1;
			
			cleanTextEffectLists();
			
			if (Distributor.IsFountain)
			{
				activeEffectsIndex = 0;
				
				for (; activeEffectsIndex < textFountainEffects.Count; ++activeEffectsIndex)
				{
					if (textFountainEffects[activeEffectsIndex] == null)
					{
						break;
					}
				}
			}
			else
			{
				for (int i=0; i < legacyTextEffects.Length; ++i)
				{
					if (legacyTextEffects[i] == null)
					{
						activeEffectsIndex = i;
						break;
					}
				}
			}
			
			return activeEffectsIndex;
		}
		
		private void cleanTextEffectLists()
		{
			if (Distributor.IsFountain)
			{
				for (int i=0; i < textFountainEffects.Count; ++i)
				{
					if (textFountainEffects[i] != null && !textFountainEffects[i].gameObject.activeInHierarchy)
					{
						textFountainEffects[i].Done();
					}
				}
			}
			else
			{
				for (int i=0; i < legacyTextEffects.Length; ++i)
				{
					if (legacyTextEffects[i] != null && !legacyTextEffects[i].gameObject.activeInHierarchy)
					{
						legacyTextEffects[i].Done();
					}
				}
			}
		}
		
		public void AddDamage(int amount, bool isHealing)
		{
			damageQueue.Enqueue(new DamageTextData(amount, isHealing));
		}

		private void Update()
		{
			if (lastKnownEntityTransform != null && QueuedCount > 0)
			{
				if (Distributor.IsFountain)
				{
					emitFountain();
				}
				else
				{
					emitLegacy();
				}
			}
			
			if (entityDestroyed)
			{
				cleanTextEffectLists();
				if (TotalCount == 0)
					Distributor.Cleanup(Entity);
			}
		}
		
		private void emitFountain()
		{
			if (lastEmitTime + Distributor.FountainDistributionDelay < Time.time)
			{
				int i = getEffectIndex();
				
				DamageTextData textData = damageQueue.Dequeue();
				
				DamageTextEffectBase effect = null;
				Distributor.TextPools.RequestInstance(textData.IsHealing ? HealingTextEffectPrefab : DamageTextEffectPrefab, out effect);

				effect.transform.position = lastKnownEntityTransform.Value.position;
				effect.Init(textData.Amount, i, isPlayer1, textData.IsHealing, i, this);

				if (textFountainEffects.Count == i)
				{
					textFountainEffects.Add(effect);
				}
				else
				{
					textFountainEffects[i] = effect;
				}
				
				lastEmitTime = Time.time;
			}
		}
		
		private void emitLegacy()
		{
			int effectIndex = getEffectIndex();
			
			if (effectIndex < 0)
				return;
			
			DamageTextData textData = damageQueue.Dequeue();
			Distributor.TextPools.RequestInstance(textData.IsHealing ? HealingTextEffectPrefab : DamageTextEffectPrefab, out legacyTextEffects[effectIndex]);
			legacyTextEffects[effectIndex].transform.position = lastKnownEntityTransform.Value.position;
			legacyTextEffects[effectIndex].Init(textData.Amount, effectIndex, isPlayer1, textData.IsHealing, effectIndex, this);
		}
		
		public void EffectDone(int index, bool isHealing)
		{
			if (Distributor.IsFountain)
			{
				if (textFountainEffects[index] != null)
				{
					if (!Distributor.TextPools.ReleaseInstance(isHealing ? HealingTextEffectPrefab : DamageTextEffectPrefab, textFountainEffects[index]))
						UnityEngine.Object.Destroy(textFountainEffects[index].gameObject);
					textFountainEffects[index] = null;
				}
			}
			else if (legacyTextEffects[index] != null)
			{
				if (!Distributor.TextPools.ReleaseInstance(isHealing ? HealingTextEffectPrefab : DamageTextEffectPrefab, legacyTextEffects[index]))
					UnityEngine.Object.Destroy(legacyTextEffects[index].gameObject);
				legacyTextEffects[index] = null;
			}
		}
		
		protected override void updateCards (IDictionary<DataComposition, VisibilityConfiguration> cards)
		{
			VisibilityConfiguration card;
			if (cards.TryGetValue(this.Target, out card))
			{
				this.lastKnownEntityTransform = card.Transform;
				
				if (!card.Show)
				{
					this.entityDestroyed = true;
				}
				
				this.isPlayer1 = this.Target.GetOne<ControllingPlayerData>().ControlledByPlayer1;
			}
			else
			{
				if (this.lastKnownEntityTransform != null)
				{
					this.entityDestroyed = true;
				}
			}
		}
	}
}
