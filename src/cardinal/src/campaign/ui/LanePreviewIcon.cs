/*
 * Shows a lane-rule icon named by a string model. The Image is hidden on wake, and assigning a
 * different model marks the view dirty. The next Update with a non-empty model enables the Image
 * and loads "laneRules/" plus the model name.
 */
using cardinal.src.assetBundles;
using solnerex.core.data;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.campaign.ui
{
    public class LanePreviewIcon : MonoBehaviour, IView<string>
    {
        [SerializeField]
        private Image image;
        [SerializeField]
        private AssetBundleTexture abt;
        private string model;
        private bool dirty;
        
        private void Awake()
        {
            image.enabled = false;
        }

        public string Model
        {
            get { return model; }
            set
            {
                if(model != value)
                {
                    model = value;
                    dirty = true;
                }
            }
        }

        private void Update()
        {
            // A null or empty model leaves the flag set, so the icon is loaded once a non-empty
            // name is assigned.
            if(dirty && !string.IsNullOrEmpty(model))
            {
                dirty = false;
                dirtyUpdate();
            }
        }

        private void dirtyUpdate()
        {
            image.enabled = true;
            abt.LoadAsset(string.Format("laneRules/{0}", Model));
        }
    }
}
