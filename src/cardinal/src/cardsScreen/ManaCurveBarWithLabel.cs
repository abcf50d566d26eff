/*
 * Adds a numeric label to a mana curve bar that shows the bar's sibling index as its cost, plus a
 * plus marker from index 7 upward.
 */
namespace cardinal.src.cardsScreen
{
    using UnityEngine;
    using UnityEngine.UI;

    public class ManaCurveBarWithLabel : ManaCurveBar
    {
        // Inspector Fields

        [SerializeField]
        private Text label;

        [SerializeField]
        private Text plusLabel;

        // End inspector fields

        protected override void Awake()
        {
            base.Awake();
            this.label.text = string.Empty;
            this.plusLabel.gameObject.SetActive(false);
        }

        protected override void dirtyUpdate()
        {
            base.dirtyUpdate();
            this.label.text = this.siblingIndex.ToString();
            // Index 7 or higher shows the plus label, so the bar at index 7 reads "7" with the
            // marker and the bar at index 6 reads "6" without it.
            this.plusLabel.gameObject.SetActive(this.siblingIndex >= 7);
        }
    }
}
