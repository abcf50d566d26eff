using UnityEngine;
using solnerex.core.data.composition;

namespace core.data.list
{
	/// <summary>
	/// Chooses, for each item of a list, the prefab that shows it.
	/// </summary>
	public abstract class PrefabProvider : MonoBehaviour
	{
		public abstract SubscriptionProvider GetPrefabForData( DataComposition data );
	}
}
