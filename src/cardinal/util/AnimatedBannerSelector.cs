using UnityEngine;

namespace cardinal.util
{
    /// <summary>
    /// Loads the prefab named PrefabName from Resources and attaches it as a zeroed child.
    /// </summary>
    public class AnimatedBannerSelector: MonoBehaviour
    {
        [HideInInspector()] //Hides in the inspector
        public string PrefabName;
        public string BannerFolder = "/GameAssets/animatedBanners/Resources/"; //enter the folder the banner prefabs are in

        void Start()
        {
            // Resources.Load takes a name relative to a Resources folder, so BannerFolder is not
            // used here.
            GameObject Banner = Instantiate(Resources.Load(PrefabName, typeof(GameObject))) as GameObject;
            Banner.ParentToAndZero(gameObject.transform);
        }
    }
}
