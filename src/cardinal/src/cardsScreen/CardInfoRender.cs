/*
 * Fills one card view from the family stack at the inspector-set index, creating the view through
 * the Instantiator on the first update and reassigning its data on every later version change.
 */
using cardinal.src.cardsScreen.data;
using solnerex.core.data.composition;
using UnityEngine;

namespace cardinal.src.cardsScreen
{
    [RequireComponent( typeof( Instantiator ) )]
    public class CardInfoRender : VersionedSubscriber< CardFamilyData >, IMozMarkup
    {
        /// <summary>
        /// Position of the stack within the card family, for example 0 for the first.
        /// </summary>
        [SerializeField]
        private int index = 0;

        private Instantiator instantiator;
        private SubscriptionProvider card;

        private void Awake()
        {
            instantiator = GameObjectUtil.GetComponentOrThrow< Instantiator >( gameObject );
        }

        protected override void dirtyUpdate()
        {
            // The card view is made lazily on the first update and reused after that.
            if( this.card == null )
            {
                instantiator.Instantiate( out this.card );
            }

            bool foundAll;
            this.card.Data = Model.GetStackByFamilyIndex( index, out foundAll ).Composition;
        }

        public bool HangersOnly
        {
            get
            {
                return true;
            }
        }
    }
}
