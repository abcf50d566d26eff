using cardinal.src.deckEditor.composition.components;
using solnerex.core.data;
using UnityEngine;

namespace cardinal.src.deckEditor.composition.renderer
{
    /// <summary>
    /// One item of the card set list: hands the set's composition (set data, name, icon) to its
    /// subscribers.
    /// </summary>
    [RequireComponent(typeof(SubscriptionProvider))]
    public class CardSetsFilterView : MonoBehaviour, IView<FilteredCardSetData>, IGameObject
    {
        private FilteredCardSetData model;

        public FilteredCardSetData Model
        {
            get { return model; }
            set
            {
                model = value;
                GameObjectUtil.GetComponentOrThrow<SubscriptionProvider>(gameObject).Data = model.Composition;
            }
        }
    }
}
