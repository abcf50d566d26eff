/*
 * Holds promo data edited in the inspector. Each PromoDefinition pairs a product with its art, its
 * texts and the card archetype IDs that DisplayPromoCardsCommand turns into a card list.
 * PromoDefinitions keeps the list of definitions together with default preview values and the
 * card-update text.
 */
using cardinal.src.data;
using System.Collections.Generic;
using UnityEngine;

namespace cardinal.src.store.data
{
  [System.Serializable]
  public class PromoDefinition
  {
    public string productName;
    public string archetypeID;
    public string title;
    public string description;

    [SerializeField]
    public List<string> cardArchetypeIDs = new List<string>();

    public string promoImage;
    public string storeListImage;
    public string previewTexture;
    public string previewTitle;
    public string previewDescription;

    public bool storeItemOnly = false;

    public SelectableListItem overrideOfferPrefab;

    // Debugging aids.
    public bool forceTestingState = false;
    public OTPProductState.States testingState;
  }

  public class PromoDefinitions : MonoBehaviour
  {
    [SerializeField]
    public List<PromoDefinition> definitions;

    [SerializeField]
    string cardUpdateText;
    public string CardUpdateText
    {
      get
      {
        return cardUpdateText;
      }
    }

    public string defaultPreviewTexture;
    public string defaultPreviewTitle;
    public string defaultPreviewDescription;
  }
}
