/*
 * When its RewardComponent model changes, this maps the content type to a tag name and finds the
 * matching entry in rewardContentLookup. It loads that prefab from Resources and instantiates it
 * under this transform. Then it sets RewardToDisplayCreated on the RewardController. A content
 * type with no case in the switch gives an empty name, and nothing is created or flagged.
 */
using cardinal.src.prefabs.tagModules;
using cardinal.src.rewards.data;
using solnerex.core;
using solnerex.core.prefabs;
using UnityEngine;

namespace cardinal.src.rewards.rendering
{
    public class RevealedReward3D : Subscriber<RewardComponent>
    {
        [SerializeField] private TagsLookup rewardContentLookup;

        protected override void modelChanged()
        {
            string lookupName = getLookupName(model.ContentType);

            if (!CollectionUtil.IsEmpty(lookupName))
            {
                GameObjectUtil.Instantiate(loadContent(lookupName), transform);
                RewardController rewardController = Finder.TryFind<RewardController>();
                rewardController.RewardToDisplayCreated = true;
            }
        }

        private string getLookupName(InternalRewardType.Type type)
        {
            string name = string.Empty;
            // Types not listed here, Card among them, keep string.Empty, which the check in
            // modelChanged treats as nothing to show.
            switch (type)
            {
                case InternalRewardType.Type.Gems:
                    name = "Soulgem";
                    break;
                case InternalRewardType.Type.Gold:
                    name = "Gold";
                    break;
                case InternalRewardType.Type.Tickets:
                    name = "Tickets";
                    break;
                case InternalRewardType.Type.Pack:
                    name = "Pack";
                    break;
                case InternalRewardType.Type.Map:
                    name = "Map";
                    break;
                case InternalRewardType.Type.Disc:
                    name = "Disc";
                    break;
            }
            return name;
        }

        private GameObject loadContent(string name)
        {
            PrefabLookupEntry<TagsMetadata> rewardContent;
            // A lookup miss only logs an error. The code then goes on to read ResourcePath from
            // the out value.
            if (!rewardContentLookup.TryGetFirst(TagContext.WithName(name), out rewardContent))
            {
                Debug.LogError("No reward contents found for " + name);
            }

            return (GameObject) Resources.Load(rewardContent.ResourcePath);
        }
    }
}
