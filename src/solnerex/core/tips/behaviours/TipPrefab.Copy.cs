/*
 * Serializable pair that links a tip name to a SubscriptionProvider prefab so Unity can store both
 * fields.
 */
using UnityEngine;

namespace solnerex.core.tips.behaviours
{
	[System.Serializable]
	public struct TipPrefab
	{
		public string Name;
		public SubscriptionProvider Prefab;
	}
}
