/*
 * Serializable struct pairing a name string with a SubscriptionProvider prefab.
 */
using System;
using solnerex.core.prefabs;

namespace solnerex.core.tips.behaviours {
	/// <summary>
	/// Prefab/string wrapper
	/// </summary>
	[Serializable]
	public struct TipPrefab {
		public string Name;
		public SubscriptionProvider Prefab;
	}
}
