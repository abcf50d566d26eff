/*
 * Feeds DeckCards to the PageableCardArea on the same object and picks a wide or narrow page
 * layout from the screen aspect. It reports itself as a deck drop zone.
 */
using cardinal.src.cardsScreen.paging;
using hydra.deckeditor.data;
using UnityEngine;

namespace cardinal.src.cardsScreen
{
    [RequireComponent( typeof( PageableCardArea ) )]
    public class DeckCardsArea : Subscriber< DeckCards >, IPagePrefabProvider, IDeckEditorDropZone
    {
        [SerializeField]
        private LayoutAreaPage narrow = default( LayoutAreaPage );

        [SerializeField]
        private LayoutAreaPage wide = default( LayoutAreaPage );

        [SerializeField]
        private float narrowThreshhold = 1.33333333f;

        private PageableCardArea area;

        private void Awake()
        {
            area = GameObjectUtil.GetComponentOrThrow< PageableCardArea >( gameObject );
        }

        protected override void modelChanged()
        {
            base.modelChanged();
            area.Model = model;
        }

        ICardPage IPagePrefabProvider.GetPagePrefab()
        {
            LayoutAreaPage prefab;
            float size = ScreenResolution.Current.Aspect;

            // An Aspect of 1.78 exceeds the 1.333 threshold and uses the wide page, while 1.25
            // uses the narrow one.
            if( size > narrowThreshhold )
            {
                prefab = wide;
            }
            else
            {
                prefab = narrow;
            }

            return prefab;
        }

        bool IDeckEditorDropZone.IsDeck
        {
            get
            {
                return true;
            }
        }

    }
}
