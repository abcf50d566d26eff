/*
 * Fills the attached Text with a random localized tip for the chosen queue type and changes it
 * every tipShowDuration seconds. The tip list is loaded from JSON each time the component is
 * enabled, and the loop has no exit of its own. While TipType is NONE, the label stays empty and
 * is checked again every frame.
 */
using cardinal.src.ui.queuetips;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.versus.UI
{
    [RequireComponent(typeof(Text))]
    public class TipRotator : MonoBehaviour
    {

        public enum QueueTipType
        {
            NONE,
            Practice,
            VersusBattle,
            VersusArena,
            ChaosArena,
            Gauntlet
        }

        public QueueTipType TipType;

        private Text textLabel;
        [SerializeField]
        private float tipShowDuration = 20.0f;

        private void Awake()
        {
            GameObjectUtil.GetComponentOrThrow(this, out textLabel);
        }

        void OnEnable()
        {
            StartCoroutine(showTip());
        }

        IEnumerator showTip()
        {
            QueueTipList tips = QueueTipList.LoadFromJson("QueueTips/QueueTipsData");

            while (true)
            {
                if (TipType == QueueTipType.NONE)
                {
                    textLabel.text = string.Empty;
                    yield return null;
                }
                else
                {
                    textLabel.text = L.LT(tips.GetRandomTipText(TipType));

                    // A TipType change takes effect only after this wait ends and the next tip is
                    // picked.
                    yield return new WaitForSeconds(tipShowDuration);
                }
            }
        }
    }
}
