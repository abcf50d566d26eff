/*
 * Fills one stats row once, in Start, writing the model's header and info through L.Localize into
 * the two Text fields; Model must be set before Start, and later assignments do not refresh the
 * row.
 */
using solnerex.core.data;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.gauntlet
{
    public class GauntletInfoStatsRenderer : MonoBehaviour, IView<GauntletInfoStatsData>
    {
        [SerializeField]
        private Text statHeader;
        [SerializeField]
        private Text statInfo;
        
        private GauntletInfoStatsData model;
        public GauntletInfoStatsData Model
        {
            get
            {
                return model;
            }
            set
            {
                model = value;
            }
        }

        void Start()
        {
            statHeader.text = L.Localize(model.header);
            statInfo.text = L.Localize(model.info);
        }
    }
}
