/*
 * Shows how many deck cards have the cost matching this label's index among its siblings; for
 * example, the third child (index 2) shows the count for cost 2.
 */
using cardinal.src.cardsScreen.data;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.cardsScreen
{
    public class CostCountLabel : VersionedSubscriber<DeckCountsByCost>
    {
        [SerializeField]
        private Text label;
            
        protected virtual void Awake()
        {
            label.text = string.Empty;
        }

        protected override void dirtyUpdate()
        {
            int count;
            // A cost with no entry leaves count at its default of 0, so the label shows 0 instead
            // of staying blank.
            model.Counts.TryGetValue(transform.GetSiblingIndex(), out count);
            label.text = count.ToString();
        }
    }
}
