/*
 * Renders a card from its ArchetypeComponent. Each dirty update passes the card's composition to
 * the SubscriptionProvider on this object. It also instantiates another subscription through the
 * TriggeredInstantiator and gives that one the same composition. A MozProviderSourceMarkup is
 * added to the new subscription when it has no MozSourceMarkup. Model reads and writes Data, and
 * ManualClick dispatches a CardClicked event for the composition from code.
 */
using solnerex.core.archetypes;
using solnerex.core.data;
using solnerex.core.data.composition;
using solnerex.core.events;
using solnerex.core.ui.moz;
using solnerex.core.ui.moz.implementations;
using UnityEngine;

namespace cardinal.src.ui {
  [RequireComponent(typeof(SubscriptionProvider))]
  public class CardViewProvider : HydraItemRenderer<ArchetypeComponent>, IView<ArchetypeComponent>, IGameObject {

    SubscriptionProvider provider;
    [SerializeField]
    TriggeredInstantiator creator = null;

    public void ManualClick()
    {
		transform.DispatchEvent(new cards.data.CardClicked(Data.Composition, null));
    }

    public ArchetypeComponent Model {
      get {
        return Data;
      }
      set {
        Data = value;
      }
    }

    void Awake() {
      provider = gameObject.GetComponentOrThrow<SubscriptionProvider>();
    }

    protected override void dirtyUpdate() {
      provider.Data = Model.Composition;

      var subscription = creator.Instantiate<SubscriptionProvider>();
      // The layer is applied to the whole new hierarchy so it matches this card's object.
      GameObjectUtil.SetLayerRecursively(subscription.gameObject, gameObject.layer);
      subscription.Data = Data.Composition;

      if (subscription.gameObject.GetComponent<MozSourceMarkup>() == null) {
        subscription.gameObject.AddComponent<MozProviderSourceMarkup>();
      }
    }

    public ArchetypeID ArchID {
      get {
        var result = Data != null ? Data.ArchetypeID : new ArchetypeID(System.Guid.Empty);
        return result;
      }
    }
  }
}
