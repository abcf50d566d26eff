/*
 * Base for a button that buys an arena entry with one currency chosen by the subclass. When the
 * subscribed product changes, a coroutine waits for the wallet and feature switchboard to load and
 * then builds an ArenaPurchaseModel. Update polls that model's version and, on each change,
 * refreshes interactability, icon, skin and price label before calling the subclass's dirtyUpdate.
 * Clicks go straight to the subclass's onClick, and the button stays non-interactable until a
 * purchase model exists.
 */
using System.Collections;
using System.Diagnostics;
using cardinal.src.adventure;
using solnerex.core;
using cardinal.src.ui.commands;
using cardinal.src.localization;
using solnerex.core.commands;
using solnerex.core.commerce;
using solnerex.core.data.@async;
using solnerex.core.switchboard;
using hydra.enums;
using UnityEngine;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;

namespace cardinal.adventure.adventureStore
{
    [RequireComponent(typeof (Button))]
    public abstract class ArenaPurchaseButton : Subscriber<HydraProductData>
    {
        [SerializeField] private Text label;
        [SerializeField] private GameObject icon;
        [SerializeField] private TriggeredInstantiator skinInstantiator;

        private Button button;
        private LocaleProvider localeProvider;
        private ulong purchaseModelVersion;
        protected ArenaPurchaseModel purchaseModel { get; private set; }
        /// <summary>
        /// Currency identifier used both for the virtual-price lookup and for building the purchase
        /// model.
        /// </summary>
        protected abstract int getCurrencyName();
        protected abstract void onClick();
        protected abstract bool getInteractable();
        protected abstract void dirtyUpdate();

        protected override void start()
        {
            base.start();
            label.text = null;
            icon.SetActive(false);

            // Replaces any serialized reference with the TriggeredInstantiator on this same
            // GameObject.
            skinInstantiator = GetComponent<TriggeredInstantiator>();
            button = GetComponent<Button>();
            button.onClick.AddListener(onClick);
            // Stays disabled until update first applies getInteractable from a built purchase
            // model.
            button.interactable = false;
            
            Finder.FindOrThrow(out localeProvider);
        }

        protected override void modelChanged()
        {
            base.modelChanged();
            // purchaseModel is not cleared here, so the previous one stays in use until the
            // coroutine replaces it.
            StartCoroutine(initializeModel());
        }

        /// <summary>
        /// The purchase model is built only after the wallet and the feature switchboard have
        /// loaded; without a virtual price for this currency it stays null and the button never
        /// becomes interactable.
        /// </summary>
        private IEnumerator initializeModel()
        {
            var walletProvider = Finder.FindOrThrow<WalletProvider>();
            var featureSwitchboard = Finder.FindOrThrow<FeatureSwitchboard>();
            var loader = new LoadAsyncData(walletProvider, featureSwitchboard);
            yield return loader;
            if (model.GetVirtualPrice(getCurrencyName()) == null)
            {
                Debug.LogError(string.Format("Cannot instantiate {0} without {1}.", model.ArchetypeID, getCurrencyName()));
                yield break;
            }
            purchaseModel = new ArenaPurchaseModel(model,getCurrencyName());
        }

        protected void showExpiredError()
        {
            // Chains a scene change to the main menu after the error; used by subclasses.
            CommandUtil.Execute(new ShowError("draftError.title", "draftError.store.noNewEntry")
                .Then(new ChangeScene(SceneName.MainMenu, true, true)));
        }

        protected override void update()
        {
            base.update();
            // purchaseModelVersion starts at 0, so the first update after the model is built
            // refreshes unless the model's summed version is also 0.
            if (purchaseModel != null && purchaseModelVersion != purchaseModel.Version)
            {
                purchaseModelVersion = purchaseModel.Version;
                button.interactable = getInteractable();
                icon.SetActive(true);
                skinInstantiator.Instantiate();
                label.text = purchaseModel.DisplayPrice;
                dirtyUpdate();
            }
        }
    }
}
