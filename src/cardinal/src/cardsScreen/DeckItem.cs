/*
 * A toggle row for one deck. The deck's composition is handed to the SubscriptionProvider on the
 * same object, and switching the toggle on reports this item to the nearest ancestor
 * ISelectionProvider. The IGameObject members return Unity's own gameObject and transform.
 */
using cardinal.src.ui;
using solnerex.core.data;
using solnerex.core.deck;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.cardsScreen
{
    [RequireComponent(typeof(SubscriptionProvider))]
    [RequireComponent(typeof(Toggle))]
    public class DeckItem : MonoBehaviour, IView<DeckComponent>, IGameObject
    {
        private SubscriptionProvider provider;
        private ISelectionProvider selectionControl;
        
        private DeckComponent model;

        public SubscriptionProvider Provider
        {
            get { return provider; }
        }

        private void Awake()
        {
            provider = GameObjectUtil.GetComponentOrThrow<SubscriptionProvider>(gameObject);
            // Called in both Awake and the Model setter, so the data is passed on whichever of the
            // two is set second.
            updateProvider();
        }

        private void Start()
        {
            // This lookup happens in Start, not Awake. valueChanged tolerates a null result here,
            // so a missing provider only silences selection.
            selectionControl = GameObjectUtil.GetMonoInterfaceOnAncestor<ISelectionProvider>(transform);
            GetComponent<Toggle>().onValueChanged.AddListener(valueChanged);
        }

        public DeckComponent Model
        {
            get { return model; }
            set
            {
                // Assigning the same deck again skips updateProvider.
                if(model != value)
                {
                    model = value;
                    updateProvider();
                }
            }
        }

        private void updateProvider()
        {
            // Both guards are needed. provider is null before Awake, and model is null until it is
            // first set.
            if(provider != null && model != null)
            {
                provider.Data = model.Composition;
            }
        }

        private void valueChanged(bool selected)
        {
            // Only turning the toggle on signals a selection. Turning it off is ignored.
            if(selected && selectionControl != null)
            {
                selectionControl.SignalSelected(this);
            }
        }

        GameObject IGameObject.gameObject
        {
            get { return gameObject; }
        }

        Transform IGameObject.transform
        {
            get { return transform; }
        }
    }
}
