/*
 * When the reward model changes, looks up a UI prefab by the reward's content type name through a
 * tag lookup, loads it from Resources, instantiates it under this object and tells the reward
 * controller a display was created.
 */
using cardinal.src.prefabs.tagModules;
using cardinal.src.rewards.data;
using solnerex.core;
using UnityEngine;

namespace cardinal.src.rewards.rendering
{
    /// <summary>
    /// Initializes text for revealed rewards.
    /// </summary>
    public class RevealedRewardUI : Subscriber<RewardComponent>
    {
        [SerializeField]
        private TagsLookup rewardUiLookup = null;

        protected override void modelChanged()
        {
            // The enum name is the lookup key: a content type named Card matches entries tagged
            // "Name:Card", and an entry with an empty name tag matches any type.
            GameObject prefab = loadRewardUI(EnumUtil.GetName(model.ContentType));

            if (prefab != null)
            {
                GameObjectUtil.Instantiate(prefab, this.transform);
                Finder.TryFind<RewardController>().RewardToDisplayCreated = true;
            }
        }

        private GameObject loadRewardUI(string name)
        {
            GameObject prefab;

            solnerex.core.prefabs.PrefabLookupEntry<TagsMetadata> lookup;
            if (rewardUiLookup.TryGetFirst(TagContext.WithName(name), out lookup))
            {
                prefab = Resources.Load<GameObject>(lookup.ResourcePath);
            }
            else
            {
                // With no match the prefab stays null, so nothing is instantiated and the
                // controller is not told.
                prefab = null;
            }

            return prefab;
        }
    }
}
