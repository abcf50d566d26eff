/*
 * Places the cards in one player's hand area and builds on the base area's visibility updates.
 * Each updateCards call can first configure the hand entity itself. It keeps one
 * HandOffsetAnimation per current card, started through the command executor and ended when the
 * card leaves or the component is disabled. It writes the mulligan flag into each card's mode data
 * and picks a flavor and world-space offset for each card. The return curve and duration are
 * exposed through IHandMozConfig.
 */
using System.Collections.Generic;

using UnityEngine;

using solnerex.core.match;
using solnerex.core.commands;
using solnerex.core.rendererManagement.configData;
using solnerex.core.data.composition;
using cardinal.src.match.moz;
using cardinal.src.ui.moz;
using solnerex.core.util;

class HandCardArea : FlipIntroduceArea, IHandMozConfig {
    private HydraMatchData match;

    [SerializeField]
    private bool isPlayer1;

    [SerializeField]
    private bool reportSelf;

    [SerializeField]
    private SubscriptionProvider colliderOnlyRenderer;

    [SerializeField]
    private float offsetAnimDuration = 0.4f;

    [SerializeField]
    private Vector3 mozPositionOffset = new Vector3(0, 0, 5);

    [SerializeField]
    private Vector3 targetingPositionOffset = new Vector3(0, 1, 5);
    [SerializeField, LimitedCurve]
    private AnimationCurve curve = AnimationCurve.Linear(0, 1, 0, 1);

    private readonly Dictionary<EntityComponent, HandOffsetAnimation> offsetAnimators = new Dictionary<EntityComponent, HandOffsetAnimation>();
    private PlaymatMozController moz;
    private CommandExecutor executor;

    private HydraSelectionControl selection;

    private readonly HashSet<EntityComponent> temp = new HashSet<EntityComponent>();

    /// <summary>
    /// Lookups happen here, so updateCards depends on start having run first; FindOrThrow throws
    /// when the executor or the mozing controller is missing.
    /// </summary>
    protected override void start() {
        base.start();

        this.match = HydraMatchData.Find();
        this.executor = solnerex.core.Finder.FindOrThrow<CommandExecutor>();
        this.moz = solnerex.core.Finder.FindOrThrow<PlaymatMozController>();
        this.selection = HydraSelectionControl.Get();
    }

    void OnDisable() {
        // Ending and clearing all animators lets updateAnimators create fresh ones for every card
        // the next time the area updates.
        var offsetAnimatorDictValues = this.offsetAnimators.Values;
        foreach (var animator in offsetAnimatorDictValues) {
            animator.End();
        }
        this.offsetAnimators.Clear();
    }

    /// <summary>
    /// Hand entity of the configured player, cached once the match data is initialized; it stays
    /// null until then, so selfReport keeps retrying on each update.
    /// </summary>
    EntityComponent self;
    protected override void updateCards(IDictionary<DataComposition, VisibilityConfiguration> cards) {
        base.updateCards(cards);

        if (this.reportSelf) {
            this.selfReport(cards);
        }

        if (this.Cards != null) {
            this.updateAnimators();

            var isMull = this.match.Mulligan != null && this.match.Mulligan.Active;

            foreach (var card in this.Cards) {
                var config = this.getConfig(cards, card);
                config.GetOne<cardinal.renderer.configData.ModeData>().IsMulligan = isMull;

                // Mulligan overrides mozing, so cards never get the MoZ offset during a mulligan.
                var isMoz = !isMull && this.moz.IsMozed(card);

                var isTargeting = this.selection.DragMode == ClickAndDragAnimator.DragMode.Arrow && this.selection.DraggedCard == card;

                HandOffsetAnimation.Flavor flavor = HandOffsetAnimation.Flavor.NONE;
                var offset = Vector3.zero;

                // MoZ takes priority over targeting; TransformDirection rotates the local offset
                // into world space without scaling it, so (0,0,5) becomes five units along the
                // area's forward axis.
                if (isMoz) {
                    offset = this.transform.TransformDirection(this.mozPositionOffset);
                    flavor = HandOffsetAnimation.Flavor.MoZ;
                } else if (isTargeting) {
                    offset = this.transform.TransformDirection(this.targetingPositionOffset);
                    flavor = HandOffsetAnimation.Flavor.Targeting;
                }
                // updateAnimators has just added an animator for every card in Cards, so this
                // lookup finds one.
                this.offsetAnimators[card].SetState(flavor, offset);
            }
        }
    }

    private void updateAnimators() {
        foreach (var card in this.Cards) {
            if (!this.offsetAnimators.ContainsKey(card)) {
                var anim = new HandOffsetAnimation(this, card, this.colliderOnlyRenderer);
                this.offsetAnimators[card] = anim;
                this.executor.Execute(anim);
            }
        }

        // temp ends up holding the animator keys that are no longer in Cards, meaning cards that
        // left the hand; it is cleared afterwards so the next call starts empty.
        this.temp.UnionWith(this.offsetAnimators.Keys);
        this.temp.ExceptWith(this.Cards);

        foreach (var card in this.temp) {
            var animator = this.offsetAnimators[card];
            this.offsetAnimators.Remove(card);
            animator.End();
        }

        this.temp.Clear();
    }

    private void selfReport(IDictionary<DataComposition, VisibilityConfiguration> cards) {
        if (this.self == null) {
            if (this.match.Initialized) {
                this.self = this.isPlayer1 ? this.match.Entities.Player1.Hand : this.match.Entities.Player2.Hand;
            }
        }

        if (this.self != null) {
            var config = this.getConfig(cards, this.self);
            config.GetOne<cardinal.renderer.configData.ModeData>().Mode = cardinal.renderer.configData.ModeData.DisplayMode.Hand;
            config.Show = true;
            config.Transform = new GlobalTransform(this.transform);
        }
    }

    AnimationCurve IHandMozConfig.ReturnCurve {
        get { return this.curve; }
    }

    float IHandMozConfig.ReturnDuration {
        get { return this.offsetAnimDuration; }
    }
}
