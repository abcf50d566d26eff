/*
 * Drives a player ring's Animator from its charge model and from match state. dataChanged picks up
 * the entity, its attack and controller data, and, for opponent rings or while observing, the
 * interaction model. modelChanged plays the drop, or the idle state for match history. dirtyUpdate
 * sets the gem count, tooltip, hover, active and hint values. The version override adds the
 * versions of those extra sources, so a change in any of them changes the combined value.
 */
using UnityEngine;
using UnityEngine.UI;


using solnerex.core;
using cardinal.src.ui;
using solnerex.core.layout;
using solnerex.core.events;
using solnerex.core.rendererManagement;
using solnerex.core.ui.ugui.tooltips;


using solnerex.core.match;

using cardinal.src.match.history;
using cardinal.src.match.interaction;
using cardinal.match.data;
using solnerex.core.ids;
using solnerex.core.account;

namespace cardinal.src.match {
  [RequireComponent(typeof(Animator), typeof(MouseOver), typeof(StringTooltipSource))]
  public class PlayerRingAnimator: VersionedSubscriber<HydraEdictCharges> {
    private Animator animator;
    private MouseOver mouseOver;
    private HydraSelectionControl selection;
    private EntityComponent entity;
    private PlaymatActivePlayer activePlayer;
    private ControllingPlayerData controllingPlayer;
    private AttackData attackData;
    private StringTooltipSource tooltip;
    private OpponentInteractionModel interactionModel;

    [SerializeField]
    private string dropParam = "Drop";
    [SerializeField]
    private string gemCountParam = "GemCount";
    [SerializeField]
    private string hoverParam = "Hover";
    [SerializeField]
    private string activeParam = "Active";
    [SerializeField]
    private string tooltipString = "ring.magicka.tooltip";
    [SerializeField]
    private string player2Param = "Player2";
    [SerializeField]
    private string idleParam = "Instant";
    [SerializeField]
    private string hintParam = "Hint";
    private int gemCountParamHash;
    private int hoverParamHash;
    private int activeParamHash;
    private int hintParamHash;

    /// <summary>
    /// Charge count the tooltip was last built for. Because it starts at 0, the tooltip stays unset
    /// until the charges first differ from 0.
    /// </summary>
    int lastSeenCharges;

    protected override void start() {
      var data = HydraMatchData.Find();
      this.activePlayer = data.Entities.Playmat.GetOne<PlaymatActivePlayer>();

      gemCountParamHash = Animator.StringToHash(gemCountParam);
      hoverParamHash = Animator.StringToHash(hoverParam);
      activeParamHash = Animator.StringToHash(activeParam);
      hintParamHash = Animator.StringToHash(hintParam);

      this.animator = GetComponent<Animator>();
      this.mouseOver = GetComponent<MouseOver>();
      this.tooltip = GetComponent<StringTooltipSource>();

      this.selection = HydraSelectionControl.Get();

      // Removed again in onDestroy.
      this.mouseOver.AddListener<MouseOver.Changed>(mouseOverChanged);
    }

    protected override void onDestroy() {
      this.mouseOver.RemoveListener<MouseOver.Changed>(mouseOverChanged);
    }

    /// <summary>
    /// Mouse hover only counts while this ring's entity is selectable. It relies on the entity
    /// captured in dataChanged.
    /// </summary>
    void mouseOverChanged() {
      animator.SetBool(hoverParamHash, mouseOver.IsOver && this.selection.Indicators.Selectable.Contains(this.entity.EntityID));
    }

    protected override void dataChanged() {
      this.attackData = this.data.TryGetOne<AttackData>();
      this.entity = this.data.TryGetOne<EntityComponent>();
      var data = HydraMatchData.Find();
      this.controllingPlayer = this.data.GetOne<ControllingPlayerData>();
      // Rings controlled by player 1 get no interaction model unless observing, so their hover
      // comes only from the mouse listener.
      if (!this.controllingPlayer.ControlledByPlayer1 || data.ObserverModel.IsObserving) {
        this.interactionModel = data.InteractionModel;
      }
    }

    protected override void modelChanged() {
      // Match history entries skip the drop trigger and jump to the idle bool. The gem count is
      // set in both cases.
      if (this.data.Has<DisableEffectsForMatchHistory>()) {
        animator.SetBool(idleParam, true);
      } else {
        animator.SetBool(player2Param, !this.controllingPlayer.ControlledByPlayer1);
        animator.SetTrigger(dropParam);
      }
      animator.SetInteger(gemCountParamHash, this.model.Charges);
    }

    /// <summary>
    /// Reapplies the model state when the object is re-enabled, but only once a model is bound.
    /// </summary>
    protected override void onEnable() {
      if (this.model != null) {
        modelChanged();
      }
    }

    protected override void dirtyUpdate() {
      if (lastSeenCharges != this.model.Charges) {
        lastSeenCharges = this.model.Charges;
        // With 3 charges the tooltip becomes the localized string with 3 substituted; at 0 charges
        // it is cleared to null.
        this.tooltip.TooltipString = (this.model.Charges > 0) ? L.LT(tooltipString, this.model.Charges) : null;
      }
      if (this.interactionModel != null) {
        // True when this ring is the last entity its controller interacted with. This overwrites
        // the mouse-driven hover value on every dirty update.
        animator.SetBool(hoverParamHash, this.interactionModel[this.controllingPlayer.ControllingPlayerID].LastInteracted == this.entity.EntityID);
      }
      animator.SetInteger(gemCountParamHash, this.model.Charges);
          // Active only on the controller's turn while the attack count is above zero.
          bool active = activePlayer.ActivePlayer == controllingPlayer.ControllingPlayerID && attackData.AttackCount > 0;
          animator.SetBool(activeParamHash, active);

          bool hint = selection != null && selection.Indicators.Selectable.Contains(this.entity.EntityID);
        animator.SetBool(hintParamHash, hint);
    }

    protected override ulong version {
      get {
        // Plain sum of versions. The optional sources are added only when present.
        var ver = base.version + activePlayer.Version + attackData.Version;
        if (interactionModel != null) {
          ver += interactionModel.Version;
        }
        if (selection != null) {
          ver += selection.Indicators.Version;
        }
        return ver;
      }
    }
  }
}
