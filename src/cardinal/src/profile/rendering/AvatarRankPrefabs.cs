/*
 * Holds an inspector-assigned array of rank prefabs, which renderers index by tier value.
 */
using UnityEngine;

namespace cardinal.src.profile.rendering
{
    public class AvatarRankPrefabs : MonoBehaviour
    {
        [SerializeField] 
        private GameObject[] rankPrefabs;

        public GameObject[] RankPrefabs
        {
            get { return rankPrefabs; }
        }
    }
}
