/*
 * Finds the entry tagged with the given name in the TagsLookup and loads the SelectableListItem at
 * its resource path. A missing tag logs an error and returns null. Find returns the instance
 * located by Finder.FindOrThrow.
 */
namespace cardinal.src.ui {

	using cardinal.src.data;
	using cardinal.src.prefabs.tagModules;

	using solnerex.core;
	using solnerex.core.prefabs;

	using UnityEngine;

	public sealed class DialogSubItemLoader
		: MonoBehaviour
	{
		#region properties
			[SerializeField]
			private TagsLookup lookup;
		#endregion

		#region component overrides
			public SelectableListItem LoadPrefab(string name) {
				PrefabLookupEntry<TagsMetadata> results;

				if (!this.lookup.TryGetFirst(TagContext.WithName(name), out results)) {
					Debug.LogError("No Dialog SubItem found for " + name);
					return null;
				}

				return Resources.Load<SelectableListItem>(results.ResourcePath);
			}
		#endregion


		public static DialogSubItemLoader Find() {
			return Finder.FindOrThrow<DialogSubItemLoader>();
		}
	}
			
}
