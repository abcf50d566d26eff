/*
 * Rebuilds one GeneralStatItemRenderer per profile stat under this transform whenever ProfileData
 * changes, passing each item the stat's name along with the stat itself.
 */
using cardinal.src.profile.data;
using UnityEngine;
using System.Linq;

namespace cardinal.src.profile.rendering
{
    class GeneralStatsRenderer : VersionedSubscriber<ProfileData>
    {
        [SerializeField]
        private GeneralStatItemRenderer GeneralStatItemPrefab;

        protected override void dirtyUpdate()
        {
            // Sorted by displayed name; each refresh replaces the items from the previous one.
            foreach (Transform child in transform) {
                // Only children carrying a GeneralStatItemRenderer are removed, so other children
                // under this transform stay.
                if (child.GetComponent<GeneralStatItemRenderer>() != null) {
                    UnityEngine.Object.Destroy(child.gameObject);
                }
            }
            var Stats = model.Profile.Stats.OrderBy(x => x.Name.DisplayText).ToList();
            for (int i = 0; i < Stats.Count(); i++) {
                GeneralStatItemRenderer stat = GameObjectUtil.Instantiate(GeneralStatItemPrefab, transform);
                stat.SetData(Stats[i].Name, Stats[i]);
            }
        }
    }
}
