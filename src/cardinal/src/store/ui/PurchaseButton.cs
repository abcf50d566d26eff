/*
 * Shows a product's cost and turns clicks into purchase requests. modelChanged shows a gold price
 * with the currency icon, or else the store catalog's formatted real-money price, or else a
 * not-found label. It sets goldPrice, which update and doPurchase read. update recomputes
 * interactability every frame from the model and feature switches. A click either shows fail
 * feedback for too little gold or dispatches a CloseRequest with the archetype ID and whether the
 * product costs hard currency.
 */
using cardinal.data;
using CardinalCore;
using solnerex.core;
using solnerex.core.archetypes;
using hydra.attributes;
using solnerex.core.commands;
using solnerex.core.commerce;
using solnerex.core.events;
using solnerex.core.localization;
using solnerex.core.switchboard;
using hydra.enums;
using UnityCore.Events;
using UnityEngine;
using UnityEngine.UI;
using hydra.tutorials.commands;

namespace cardinal.src.store.ui
{
  public class PurchaseButton : Subscriber<HydraProductData>
  {
    [SerializeField]
    private Image currencyIcon;
    [SerializeField]
    private Text costLabel;
    [SerializeField]
    private Button button;


    private ProductsProvider productsProvider;
    private FeatureSwitchboard bulwark;
    /// <summary>
    /// Null when the product is not priced in gold, so update and doPurchase take the non-gold
    /// path.
    /// </summary>
    private int? goldPrice;
    private WalletProvider wallet;
    private ICurrencyWallet goldBudget;

    private void Awake()
    {
      
      // Stays disabled until update runs with a model.
      button.interactable = false;
      Finder.FindOrThrow(out productsProvider);
    }

    protected override void start()
    {
      base.start();
      
      bulwark = Finder.FindOrThrow<FeatureSwitchboard>();
      wallet = Finder.FindOrThrow<WalletProvider>();
    }

    protected override void modelChanged()
    {
      int goldValue;
      if (Model.Price.TryGetValue(HydraAttributes.GoldCurrency.Key, out goldValue))
      {
        currencyIcon.gameObject.SetActive(true);
        costLabel.text = goldValue.ToString();
        button.onClick.AddListener(() => doPurchase(false));
        goldPrice = goldValue;
      }
      else
      {
        string productID;
        if (Model.TryGetProductID(out productID))
        {
          currencyIcon.gameObject.SetActive(false);
          costLabel.text = productsProvider.Store.Catalog[productID].FormattedPrice;
          button.onClick.AddListener(() => doPurchase(true));
          goldPrice = null;
        }
        else
        {
          Debug.LogError("Product not found for " + Model.ArchetypeID);
          currencyIcon.gameObject.SetActive(false);
          costLabel.text = L.LT("store.drProductNotFound");
          goldPrice = null;
        }
      }
    }

    private void doPurchase(bool hardCurrency)
    {
      // Only gold prices are checked; with too little gold, feedback is shown and no close request
      // is sent.
      if (goldPrice.HasValue && !canPurchaseWithGold())
      {
        CommandUtil.Execute(new FailFeedbackCommand(new LocalizedString("moregoldrequired.failfeedback.label")));
      }
      else
      {
        ArchetypeComponent goldPackComponent = data.GetOne<ArchetypeComponent>();
        transform.DispatchEvent(new PurchaseDialogController.CloseRequest(goldPackComponent.ArchetypeID, hardCurrency));
      }
    }

    protected override void update()
    {
      base.update();
      if (Model == null)
      {
        button.interactable = false;
      }
      else if (!goldPrice.HasValue)
      {
        // Real-money and unresolved products are clickable only while the "realcurrencyfeature"
        // switch is open.
        button.interactable = bulwark.GetStatus("realcurrencyfeature").Open;
      }
      else
      {
        // Gold purchases are always clickable; funds are checked on click.
        button.interactable = true;
      }
    }

    private bool canPurchaseWithGold()
    {
      if (!bulwark.GetStatus("virtualcurrencyfeature").Open)
      {
        return false;
      }
      if (!wallet.Initialized)
      {
        // Clears the cached budget so it is fetched again once the wallet is ready.
        goldBudget = null;
        return false;
      }
      if (goldBudget == null)
      {
        goldBudget = wallet.Get(CurrencyNames.Gold);
      }
      // A price of 500 passes with 500 gold and fails with 499.
      return goldPrice.Value <= goldBudget.GetValue();
    }
  }
}
