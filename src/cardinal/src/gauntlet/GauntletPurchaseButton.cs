/*
 * Serves as the base for gauntlet entry purchase buttons; subclasses supply the currency id, the
 * click action and the affordability test. Start wires the click handler, locates services, and
 * starts initialize, which waits for the wallet to provide that currency before showing the price.
 * Each frame, Update sets interactable state and tooltip, checking in order: an explicit disabled
 * reason, entry not allowed, unaffordable, else enabled. It also refreshes the price display
 * whenever the budget's version changes.
 */
using cardinal.src.ui.commands;
using solnerex.core;
using solnerex.core.asynctournament;
using solnerex.core.commands;
using solnerex.core.data;
using solnerex.core.localization;
using solnerex.core.session;
using solnerex.core.ui.ugui.tooltips;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.gauntlet {
  /// <summary>
  /// By default, attach a tooltip to the button.
  /// </summary>
  [RequireComponent(typeof(Button), typeof(StringTooltipSource))]
  public abstract class GauntletPurchaseButton : MonoBehaviour {
    [SerializeField]
    private String defaultTooltip = string.Empty;
    [SerializeField]
    private String cantAffordTooltip = string.Empty;
    [SerializeField]
    private String notOpenTooltip = string.Empty;
    [SerializeField]
    protected Text label;
    [SerializeField]
    protected GameObject icon;
    protected Button button;
    protected CommandExecutor executor;
    protected SessionProvider sessionProvider;
    protected AsyncTournamentsProvider asyncTournamentProvider;
    protected AsyncTournamentDefinition tournamentDefinition;
    public int price;
    private StringTooltipSource tooltip;
    private TriggeredInstantiator skinInstantiator;
    protected solnerex.core.commerce.ICurrencyWallet budget { get; private set; }
    protected solnerex.core.commerce.WalletProvider wallet;
    protected solnerex.core.switchboard.FeatureSwitchboard bulwark { get; private set; }
    private string disabledReason;
    /// <summary>
    /// Last budget version seen by Update; a mismatch means the balance changed and the price
    /// display is refreshed.
    /// </summary>
    private ulong budgetVersion;

    protected abstract int getCurrencyName();
    protected abstract void onClick();
    protected abstract bool canAfford();

    private void Awake() {
      GameObjectUtil.GetComponentOrThrow<StringTooltipSource>(this, out tooltip);
    }

    protected virtual void Start() {
      // The label stays empty until initialize has a budget to compare against the price.
      label.text = null;
      setIcon(false);
      skinInstantiator = GetComponent<TriggeredInstantiator>();
      button = GetComponent<Button>();
      button.onClick.AddListener(onClick);
      sessionProvider = SessionProvider.Find();
      Finder.FindOrThrow(out asyncTournamentProvider);
      tournamentDefinition = asyncTournamentProvider.SelectedTournament;
      wallet = solnerex.core.commerce.WalletProvider.Find();
      // We'll have the value update itself.
      StartCoroutine(initialize());
      executor = Finder.FindOrThrow<CommandExecutor>();
      bulwark = Finder.FindOrThrow<solnerex.core.switchboard.FeatureSwitchboard>();
    }

    private void setIcon(bool value) {
      if (icon != null) {
        icon.SetActive(value);
      }
    }

    /// <summary>
    /// True for any state other than NotEntered and EnteredWithNoGamesPlayed, so an entry with
    /// games played counts as expired.
    /// </summary>
    protected bool isEntryExpired() {
      return asyncTournamentProvider.GetTournamentState(tournamentDefinition.ID)
        != States.NotEntered && asyncTournamentProvider.GetTournamentState(tournamentDefinition.ID) != States.EnteredWithNoGamesPlayed;
    }

    /// <summary>
    /// Stricter than isEntryAllowed's opposite: only NotEntered allows entry, so
    /// EnteredWithNoGamesPlayed disables the button without counting as expired.
    /// </summary>
    protected bool isEntryAllowed {
      get {
        return asyncTournamentProvider.GetTournamentState(tournamentDefinition.ID) == States.NotEntered;
      }
    }

    protected void showExpiredError() {
      // The error is shown first, then the scene changes to the main menu.
      executor.Execute(new ShowError("draftError.title", "draftError.store.noNewEntry")
                      .Then(new ChangeScene(SceneName.MainMenu, doCameraAnimation: true)));
    }

    public void SetDisabledReason(String value) {
      disabledReason = value;
    }

    private void Update() {
      // The first matching branch wins, so a disabled reason hides the not-open and cannot-afford
      // tooltips.
      if (!String.IsNullOrEmpty(disabledReason)) {
        button.interactable = false;
        tooltip.TooltipString = disabledReason;
      } else if (!isEntryAllowed) {
        button.interactable = false;
        tooltip.TooltipString = notOpenTooltip;
      } else if (!canAfford()) {
        button.interactable = false;
        tooltip.TooltipString = cantAffordTooltip;
      } else {
        button.interactable = true;
        tooltip.TooltipString = defaultTooltip;
      }

      // Budget stays null until initialize obtains it, so no refresh happens before then.
      if (budget != null && budgetVersion != budget.Version) {
        budgetVersion = budget.Version;
        updateDisplayedPrice();
      }
    }

    private IEnumerator initialize() {
      using (LoadAsyncData loader = new LoadAsyncData()) {
        // Wait for CommerceServiceLocator to send out the currency.
        while (!wallet.Get(getCurrencyName(), out budget)) {
          yield return null;
        }
        budget.WaitForPersonalization(loader);

        yield return null;

        using (loader.Ready()) {
          updateDisplayedPrice();
        }
      }
    }

    protected void onDestroy() {
      button.onClick.RemoveAllListeners();
    }

    protected void updateDisplayedPrice() {
      // An equal balance counts as affordable; a balance of 150 with price 150 takes the
      // can-afford branch.
      if (budget.GetValue() >= price) {
        handleUserCanAfford();
      } else {
        handleUserCannotAfford();
      }
    }

    protected virtual void handleUserCanAfford() {}

    protected virtual void handleUserCannotAfford() {}

    protected void doNormalPurchase() {
      // Buys the entry in the currency the subclass names, for the tournament selected at Start.
      PurchaseGauntlet buyEntryCommand = new PurchaseGauntlet(tournamentDefinition, getCurrencyName());
      executor.Execute(buyEntryCommand);
    }
  }
}
