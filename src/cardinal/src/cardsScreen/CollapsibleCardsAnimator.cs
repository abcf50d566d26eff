/*
 * Offers two parameterless handlers that collapse or expand the linked card list through SetState.
 */
using UnityEngine;

namespace cardinal.src.cardsScreen
{
    public class CollapsibleCardsAnimator : MonoBehaviour 
    {
        [SerializeField]
        CollapsibleAvailableCards cards;

        public void Event_Collapse()
        {
            cards.SetState(true);
        }

        public void Event_Uncollapse()
        {
            cards.SetState(false);
        }
    }
}
