namespace zen.src.prefabs
{
	using UnityEngine;
	using solnerex.core.prefabs;

	/// <summary>
	/// The scene's kabbage loader: binds the lookup assigned in the inspector and makes the
	/// prefab that matches a context.
	/// </summary>
	public class ZenKabbageFarm : PrefabLoader<ZenKabbageLookup, ZenMetaKabbage, ZenKabbage>
	{
		[SerializeField] private ZenKabbageLookup kabbages = null;

		protected override ZenKabbageLookup lookup
		{
			get
			{
				return kabbages;
			}
		}

		/// <summary>
		/// A new copy of the first matching prefab, by its component T; null when none matches.
		/// </summary>
		public T Get<T>(ZenKabbageContext context) where T : Component
		{
			var prefab = GetPrefab(context);
			return prefab == null ? null : Instantiate(prefab).GetComponent<T>();
		}
	}
}
