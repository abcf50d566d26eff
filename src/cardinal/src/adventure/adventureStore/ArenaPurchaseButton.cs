/*
 * Base class for store buttons that buy an arena adventure entry; subclasses choose the currency,
 * the click action and when the button can be pressed. start connects the click to onClick, finds
 * the session, adventure, wallet, executor and switchboard, and listens for currency changes. A
 * currency change reloads the wallet balance, and a model change shows the icon and skin; both
 * then rerun the price check, which calls handleUserCanAfford or handleUserCannotAfford. update
 * asks getInteractable every frame.
 */
using cardinal.adventure;
using cardinal.src.ui.commands;
using solnerex.core;
using solnerex.core.archetypes;
using solnerex.core.commands;
using solnerex.core.commerce;
using solnerex.core.commerce.messages.incoming;
using solnerex.core.session;
using solnerex.core.switchboard;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.adventure.adventureStore
{
    [RequireComponent(typeof(Button))]
    public abstract partial class ArenaPurchaseButton : Subscriber<HydraProductData>
    {
        [SerializeField] protected Text label;
        [SerializeField] protected GameObject icon;

        protected FeatureSwitchboard bulwark
        {
            get; private set;
        }
        private Button button;
        protected ICurrencyWallet userCurrency;
        protected CommandExecutor executor;
        protected SessionProvider sessionProvider;
        protected AdventureProvider adventureProvider;

        protected int price;
        private TriggeredInstantiator skinInstantiator;
        protected WalletProvider wallet;

        protected abstract int getCurrencyName();

        protected abstract void onClick();

        protected abstract bool getInteractable();

        protected override void start()
        {
            label.text = null;
            icon.SetActive(false);
            skinInstantiator = GetComponent<TriggeredInstantiator>();
            button = GetComponent<Button>();
            button.onClick.AddListener(onClick);
            sessionProvider = SessionProvider.Find();
            Finder.FindOrThrow(out adventureProvider);
            wallet = WalletProvider.Find();
            StartCoroutine(initialize());
            executor = Finder.FindOrThrow<CommandExecutor>();
            sessionProvider.AddListener<CurrencyChanged>(handleCurrencyUpdated);
            bulwark = Finder.FindOrThrow<FeatureSwitchboard>();
        }

        /// <summary>
        /// Only Chaos mode can expire. There, the entry is still valid while the arena is Open or
        /// in EntryCountdown and is expired in any other state; every other mode returns false.
        /// </summary>
        protected bool isEntryExpired()
        {
            switch (adventureProvider.SelectedMode)
            {
                case AdventureModes.Chaos:
                    switch (adventureProvider.ChaosAvailability.State)
                    {
                        case ChaosArenaAvailablility.States.Open:
                        case ChaosArenaAvailablility.States.EntryCountdown:
                            return false;
                        default:
                            return true;
                    }
                default:
                    return false;
            }
        }

        /// <summary>
        /// Shows the no-new-entry error and then changes to the main menu; the two are chained with
        /// Then so the scene change follows the error.
        /// </summary>
        protected void showExpiredError()
        {
            executor.Execute(new ShowError("draftError.title", "draftError.store.noNewEntry").Then(new ChangeScene(SceneName.MainMenu, true, true)));
        }

		protected override void update()
		{
			base.update();
			button.interactable = getInteractable();
		}

        /// <summary>
        /// Drops both subscriptions so neither the button nor the session calls back into a
        /// destroyed object.
        /// </summary>
        protected override void onDestroy()
        {
            button.onClick.RemoveAllListeners();
            sessionProvider.RemoveListener<CurrencyChanged>(handleCurrencyUpdated);
        }

        protected void handleCurrencyUpdated()
        {
            userCurrency = wallet.Get(getCurrencyName());
            updateDisplayedPrice();
        }

        protected override void modelChanged()
        {
            icon.SetActive(true);
            skinInstantiator.Instantiate();
            updateDisplayedPrice();
        }

        /// <summary>
        /// Does nothing until both the product model and a wallet currency are known. TryGetValue
        /// writes the matched cost into the price field, and a product with no price in the user's
        /// currency counts as unaffordable. Example: a price of 500 against a balance of 300 calls
        /// handleUserCannotAfford, while a balance of 500 or more calls handleUserCanAfford.
        /// </summary>
        protected void updateDisplayedPrice()
        {
            if (model != null && userCurrency != null)
            {
                if (model.Price.TryGetValue(userCurrency.CurrencyName, out price) && userCurrency.GetValue() >= price)
                {
                    handleUserCanAfford();
                }
                else
                {
                    handleUserCannotAfford();
                }
            }
        }

        /// <summary>
        /// Hooks that let subclasses restyle the button by affordability; both are empty by
        /// default.
        /// </summary>
        protected virtual void handleUserCanAfford()
        {
        }

        protected virtual void handleUserCannotAfford()
        {
        }

        /// <summary>
        /// Buys with the wallet currency currently held and the archetype ID from the subscribed
        /// data, so handleCurrencyUpdated must already have set userCurrency.
        /// </summary>
        protected void doNormalPurchase()
        {
            var archetype = data.GetOne<ArchetypeComponent>();
            var purchaseCommand = new PurchaseAdventure(userCurrency.CurrencyName, archetype.ArchetypeID);
            executor.Execute(purchaseCommand);
        }
    }
}
