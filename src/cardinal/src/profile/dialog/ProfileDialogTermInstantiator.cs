using cardinal.src.profile.rendering;
using UnityEngine;

namespace cardinal.src.profile.dialog
{
    internal class ProfileDialogTermInstantiator : MonoBehaviour
    {
        [SerializeField]
        private TitlesRenderer titlePrefab;
        [SerializeField]
        private GeneralStatsRenderer statsPrefab;
        [SerializeField]
        private GameHistoryRenderer gameHistoryPrefab;

        private GameObject currentView;
        
        public void OpenTitles()
        {
            this.switchToPrefab(titlePrefab.gameObject);
        }
        
        public void OpenStats()
        {
            this.switchToPrefab(statsPrefab.gameObject);
        }

        public void OpenHistory()
        {
            this.switchToPrefab(gameHistoryPrefab.gameObject);
        }
        
        protected void switchToPrefab(GameObject prefab)
        {
            if (this.currentView != null)
            {
                GameObject.Destroy(this.currentView);
            }

            this.currentView = GameObjectUtil.Instantiate<GameObject>(prefab, transform);
        }
    }
}
