/*
 * When the RewardComponent model changes, finds the first tagged prefab entry named by its
 * ContentFlavor, loads that prefab from Resources and instantiates it under root.
 */
using cardinal.src.prefabs.tagModules;
using cardinal.src.rewards.data;
using solnerex.core.prefabs;
using UnityEngine;

namespace cardinal.src.rewards.rendering
{
	public class RewardContentFlavor : Subscriber<RewardComponent>
	{
		[SerializeField]
		private TagsLookup lookup;

		[SerializeField]
		private Transform root;

		protected override void modelChanged()
		{
			base.modelChanged();
			GameObjectUtil.Instantiate(loadContent(model.ContentFlavor), root);
		}

		private GameObject loadContent(string name)
		{
			PrefabLookupEntry<TagsMetadata> entry = null;
			if (!lookup.TryGetFirst(TagContext.WithName(name), out entry))
			{
				Debug.LogError("No reward contents found for " + name);
			}
			// ResourcePath is the Resources-relative path that the prefab is loaded from.
			return Resources.Load<GameObject>(entry.ResourcePath);
		}
	}
}
