using cardinal.src.match.pooling;
using System;
using System.Collections.Generic;
using solnerex.core.data.providers;
using solnerex.core.match;
using UnityEngine;

namespace cardinal.src.match.effects
{
	public class DamageTextEffectDistributor : MonoBehaviour
	{
		private Dictionary<EntityID, EntityDamageTextEffectController> controllers = new Dictionary<EntityID, EntityDamageTextEffectController>();
		
		private PrefabPoolGrouping<DamageTextEffectBase> textPools;
		public PrefabPoolGrouping<DamageTextEffectBase> TextPools
		{
			get
			{
				if (textPools == null)
				{
					textPools = new PrefabPoolGrouping<DamageTextEffectBase>(new PrefabPool<DamageTextEffectBase>(damageTextEffectPrefab, transform, 4, true), new PrefabPool<DamageTextEffectBase>(healingTextEffectPrefab, transform, 2, true));
				}
				return textPools;
			}
		}
		
		[SerializeField]
		private float minDelay = 0.15f;
		[SerializeField]
		private float maxDelay = 0.45f;
		[SerializeField]
		private DamageTextEffectBase damageTextEffectPrefab;
		[SerializeField]
		private DamageTextEffectBase healingTextEffectPrefab;

		[SerializeField]
		private float fountainDistributionDelay = 0.2f;
		public float FountainDistributionDelay { get { return fountainDistributionDelay; } }
		
		private bool? isFountain = null;
		public bool IsFountain { get { return (isFountain ?? (isFountain = damageTextEffectPrefab is EntityDamageTextFountainEffect || healingTextEffectPrefab is EntityDamageTextFountainEffect)).Value; } }
		
		public float Add(EntityID target, int amount, bool isHealing)
		{
			if (!controllers.ContainsKey(target))
			{
				controllers.Add(target, this.gameObject.AddComponent<EntityDamageTextEffectController>());
				controllers[target].Entity = target;
				controllers[target].Target = DataProvider.Get<HydraMatchData>().Entities.All[target];
				controllers[target].DamageTextEffectPrefab = damageTextEffectPrefab;
				controllers[target].HealingTextEffectPrefab = healingTextEffectPrefab;
				controllers[target].Distributor = this;
			}
			controllers[target].AddDamage(amount, isHealing);
			return UnityEngine.Random.Range(minDelay, maxDelay);
		}
		
		public void Cleanup(EntityID target)
		{
			Destroy(controllers[target]);
			controllers.Remove(target);
		}
	}
}
