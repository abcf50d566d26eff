/*
 * Runs player selection on the client during a match. It holds the one current offer (an
 * OfferLogic), shares hinting and button models with the UI, and turns card clicks, drags,
 * right-clicks and escape into select, confirm, pass and cancel requests. Start wires listeners,
 * waits for the match data to initialise and then builds the drag helpers; Update does nothing
 * until then, and afterwards feeds the current offer to the drag, overflow, cursor and hint views
 * each frame and drains queued clicks. Each user action runs as a single coroutine at a time: it
 * first signals a tutorial trigger that may deny it, then rechecks that the offer still runs and
 * allows the action.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using solnerex.core;
using solnerex.core.archetypes;
using solnerex.core.commands;
using solnerex.core.coroutine;
using solnerex.core.data;
using solnerex.core.data.composition;
using solnerex.core.endorsement;
using solnerex.core.events;
using solnerex.core.eventTriggers.clientTriggers;
using solnerex.core.ids;
using solnerex.core.input;
using solnerex.core.input.click;
using solnerex.core.input.drag;
using solnerex.core.localization;
using solnerex.core.match;
using solnerex.core.rendererManagement;
using solnerex.core.rendererManagement.configData;
using hydra.enums;
using hydra.match;
using hydra.match.commands;
using hydra.match.data;
using hydra.tutorials;
using cardinal.cards.data;
using cardinal.match.drag;
using cardinal.match.selection;
using cardinal.src.audio;
using cardinal.src.common;
using cardinal.src.match;
using cardinal.src.match.commands.misc;
using cardinal.src.match.selection;
using cardinal.src.match.UI;

public class HydraSelectionControl : MonoBehaviour, IDragSource
{
    /// <summary>
    /// Each root gets a CardClicked listener in Start and loses it in OnDestroy.
    /// </summary>
    [SerializeField] Transform[] clickRoots;
    /// <summary>
    /// Both serialized thresholds are copied into dragSelection by applyDragFields, once in Start
    /// and again every frame.
    /// </summary>
    [SerializeField] float dragFromHandThreshold = 120f;
    [SerializeField] float handDragMaxDegrees = 120f;

    readonly HintingModel indicators = new HintingModel();
    readonly SelectionButtonsModel buttons = new SelectionButtonsModel();
    /// <summary>
    /// Clicks that handleClick accepts wait here until processClicks drains them in Update, and
    /// they are thrown away whenever no offer is running.
    /// </summary>
    Queue<CardClicked> clickQueue = new Queue<CardClicked>();
    TrueTimelineMatchData selectionModel;
    ClickAndDragAnimator dragAnimator;
    PromptPositioner promptPosition;
    HintStep1Selection hintStep1Selection;
    OverflowUI overflowUI;
    DragToSelect dragSelection;

    MatchCursors cursors;

    OverflowSelection runningOverflow;

    CommandExecutor commandExecutor;
    HydraClientEventResponder tutorial;
    HydraPlaymatData selectionPlaymat;
    EventNotifierManager eventNotifierManager;

    InputManager input;
    DragDispatcher drag;

    HydraMatchData match;

    /// <summary>
    /// Set only after Start has built selectionModel, dragSelection, dragAnimator and the views;
    /// until then Update skips all work.
    /// </summary>
    bool selectionStarted;
    DragProvider dragProvider;
    /// <summary>
    /// Set and cleared by the Signal methods; it makes InReaction true even when the local offer is
    /// not a reaction.
    /// </summary>
    bool p2RunningReaction = false;
    UnityEvent onDestroyed = new UnityEvent();
    /// <summary>
    /// Reused by getPressHits for every raycast, so a returned list is overwritten by the next
    /// query.
    /// </summary>
    readonly List<CameraRaycastHit> cachedList = new List<CameraRaycastHit>();

    OfferLogic offer;

    public bool Initialized { get; private set; }

    public HintingModel Indicators { get { return indicators; } }

    public SelectionButtonsModel Buttons { get { return buttons; } }

    public bool InOverflow { get { return runningOverflow != null; } }
    public EntityComponent CardInOverflow
    {
        // Returns null once the registered overflow has completed, even while InOverflow is still
        // true.
        get { return runningOverflow != null && !runningOverflow.Completed ? runningOverflow.PlayedCard : null; }
    }

    public void RegisterOverflowCommand(OverflowSelection command)
    {
        runningOverflow = command;
    }

    public void UnregisterOverflowCommand(OverflowSelection command)
    {
        // Clears the registration whichever command is passed in.
        runningOverflow = null;
    }

    /// <summary>
    /// Falls back to the enum's default value while the animator has not been built yet.
    /// </summary>
    public ClickAndDragAnimator.DragMode DragMode { get { return dragAnimator != null ? dragAnimator.Mode : default (ClickAndDragAnimator.DragMode); } }
    public EntityComponent DraggedCard { get { return dragAnimator != null ? dragAnimator.Dragged : null; } }

    IEnumerator Start()
    {
        Finder.TryFind(out overflowUI);

        input = InputManager.Find();
        drag = DragDispatcher.Find();

        match = Finder.FindOrThrow<HydraMatchData>();
        tutorial = Finder.FindOrThrow<HydraClientEventResponder>();
        commandExecutor = Finder.FindOrThrow<CommandExecutor>();

        foreach (var c in clickRoots)
        {
            // Listeners are attached before the wait below, but handleClick ignores clicks while
            // no offer is set.
            c.AddListener<CardClicked>(handleClick);
        }

        input.AddListener<PressStartedEvent>(onPressStarted);

        // Waits one frame at a time until the match data reports it is initialised, because the
        // selection model and entities read below depend on it.
        while (!match.Initialized)
        {
            yield return null;
        }

        selectionModel = Finder.FindOrThrow<HydraMatchMessageConsumer>().SelectionModel;

        selectionPlaymat = selectionModel.Entities.Playmat.GetOne<HydraPlaymatData>();

        dragSelection = new DragToSelect(this, match);
        Finder.FindOrThrow<RendererManager>().Register(dragSelection);

        dragAnimator = new ClickAndDragAnimator(
            Finder.FindOrThrow<HydraMatchMessageConsumer>().SelectionModel,
            match,
            Finder.FindOrThrow<HydraDragToPlay>(),
            Finder.FindOrThrow<DragTargetArrow>(),
            getDragPosition,
            input);

        // Applied once here so the drag thresholds are set before the first Update uses
        // dragSelection.
        applyDragFields();

        promptPosition = Finder.FindOrThrow<PromptPositioner>();
        hintStep1Selection = Finder.FindOrThrow<HintStep1Selection>();

        cursors = Finder.FindOrThrow<MatchCursors>();

        selectionStarted = true;

        eventNotifierManager = EventNotifierManager.FindOrThrow();
        eventNotifierManager.Register("EscapePressed", -1, this.EscapePressed);
        Finder.FindOrThrow(out dragProvider);
        // Registration is undone in OnDestroy only when dragProvider was found, so a destroy
        // before this point skips it.
        dragProvider.Register(this);

        Initialized = true;
    }

    public void SignalPlayer2ReactionStarted()
    {
        p2RunningReaction = true;
    }

    public void SignalPlayer2ReactionEnded()
    {
        p2RunningReaction = false;
    }

    public bool EscapePressed()
    {
        // Returns true only when a cancel was started, so the escape event counts as handled only
        // in that case.
        if (Running && Buttons.AllowCancel)
        {
            Cancel();
            return true;
        }
        return false;
    }

    Vector2? getDragPosition()
    {
        return DragPosition;
    }

    public Vector2? DragPosition { get { return dragSelection.DragPosition; } }

    void applyDragFields()
    {
        dragSelection.DragThreshhold = drag.DragSlop;
        dragSelection.DragFromHandThreshold = dragFromHandThreshold;
        dragSelection.HandDragMaxDegrees = handDragMaxDegrees;
    }

    ulong cachedIndicators;
    ulong cachedEntities;

    void Update()
    {
        if (selectionStarted)
        {
            // Reapplied every frame so changes to the serialized thresholds or to the dispatcher's
            // DragSlop take effect while running.
            applyDragFields();

            // Only records the latest versions; nothing else in this method reads them.
            if (cachedIndicators != indicators.Version || cachedEntities != selectionModel.Entities.All.Version)
            {
                cachedIndicators = indicators.Version;
                cachedEntities = selectionModel.Entities.All.Version;
            }

            // An offer that stopped on its own is ended here, which also clears the prompt and may
            // end the turn (see EndOffer).
            if (offer != null && !offer.Running)
            {
                EndOffer();
            }

            // Releasing the right mouse button cancels a running offer when cancel is allowed and
            // the offer's message is not flagged IgnoreFirst.
            if (Input.GetMouseButtonUp(1) && offer != null)
            {
                if (offer.Running && Buttons.AllowCancel)
                {
                    if (!IgnoreFirst)
                    {
                        Cancel();
                    }
                }
            }

            // Every view gets the current offer, which may be null between offers.
            dragSelection.Update(offer);
            dragAnimator.Update(offer);
            if (overflowUI != null)
            {
                overflowUI.UpdateSelection(offer);
            }
            cursors.UpdateSelection(offer);
            hintStep1Selection.UpdateSelection(offer);

            // Queued clicks are handled after the views have updated for this frame.
            processClicks();
        }
    }

    public bool IsDragging
    {
        get
        {
            return dragAnimator.Dragged != null;
        }
    }

    public LocalizableText[] CustomChoices
    {
        get
        {
            // Null unless the current offer is a SelectionWithTargets.
            var offer = this.offer as SelectionWithTargets;
            return offer != null ? offer.CustomChoices : null;
        }
    }

    public bool Running
    {
        get
        {
            return offer != null && offer.Running;
        }
    }

    public void EndOffer(int customChoice)
    {
        var selection = offer as SelectionWithTargets;

        // A custom choice is accepted only while a SelectionWithTargets runs and its current
        // target phrase is a custom-choice phrase; otherwise an error is logged and nothing
        // changes.
        if (!Running || selection == null || !(selection.CurrentTargetPhrase is CustomChoiceTargetInformation))
        {
            Debug.LogError("Failed trying to end an offer with custom choice");
        }
        else
        {
            selection.SelectCustomChoice(customChoice);
            // The choice is stored first, then confirmed through the normal Confirm path, so the
            // tutorial can still deny it.
            Confirm();
        }
    }

    public void EndOffer()
    {
        if (offer != null)
        {
            if (offer.Running)
            {
                // Clearing the prompt together with terminating means no text is left from an
                // offer that was still running.
                offer.Terminate();
                selectionModel.Prompt.Set((LocalizableText)null);
            }

            if (offer is SelectionWithTargets)
            {
                SelectionWithTargets s = (SelectionWithTargets)offer;
                // A target selection that ended with a Pass ends the turn, unless its message is
                // flagged IgnoreFirst or it was a reaction offer; any other outcome just clears
                // the offer.
                if (!s.Message.IgnoreFirst)
                {
                    if (s.FinalSelection != null && s.FinalSelection == SelectionWithTargets.Response.Pass)
                    {
                        if (!s.IsReactionOffer)
                        {
                            commandExecutor.Execute(new EndTurn());
                        }
                    }
                }
            }

            offer = null;
        }
    }

    public bool InReaction
    {
        get 
        {
            bool localIsReaction = false;
            if (offer != null && offer is SelectionWithTargets)
            {
                SelectionWithTargets s = (SelectionWithTargets) offer;
                localIsReaction = s.IsReactionOffer;
            }

            // True if either the local offer is a reaction or player 2 has signalled a running
            // reaction.
            return localIsReaction || p2RunningReaction;
        }
    }

    public bool IgnoreFirst
    {
        get
        {
            // False for any offer that is not a SelectionWithTargets, and when there is no offer.
            bool ignoreFirst = false;
            if (offer != null && offer is SelectionWithTargets)
            {
                SelectionWithTargets s = (SelectionWithTargets)offer;
                ignoreFirst = s.Message.IgnoreFirst;
            }
            return ignoreFirst;
        }
    }

    public bool EntityIsSource(EntityID entityID)
    {
        bool sources = false; 
        SelectionWithTargets selectionWithTargets = offer as SelectionWithTargets;
        if (selectionWithTargets != null)
        {
            // Always false when the offer is not a SelectionWithTargets.
            sources = entityID == selectionWithTargets.Step1Selection;
        }
        return sources;
    }

    public EntityID SourceID
    {
        get
        {
            SelectionWithTargets selectionWithTargets = offer as SelectionWithTargets;
            return selectionWithTargets != null ? selectionWithTargets.Step1Selection : null;        
        }
    }

    public void StartOffer(OfferLogic offer)
    {
        // Ending first may terminate the old offer and even issue an EndTurn before the new one
        // starts.
        EndOffer();

        this.offer = offer;
        // The offer is stored before Execute so it is already current while Execute runs.
        offer.Execute();
    }

    void handleClick(CardClicked evt)
    {
        if (offer != null)
        {
            // Only primary presses during a running offer can be queued.
            if (evt.Press.IsPrimaryPress())
            {
                if (offer.Running)
                {
                    EntityComponent entity;
                    bool enqueue;

                    // A clicked card with no EntityComponent is queued as it is; processClicks
                    // then finds no entity for it.
                    if (!evt.Card.TryGetOne(out entity))
                    {
                        enqueue = true;
                    }
                    else
                    {
                        enqueue = isClickAllowed(entity);
                    }

                    // On touch, a click on a card in player 1's hand is dropped while a target
                    // selection runs.
                    if (enqueue && entity != null && evt.Press is TouchPress)
                    {
                        if (entity.Parent == selectionModel.Entities.Player1.Hand)
                        {
                            if (offer is SelectionWithTargets)
                            {
                                enqueue = false;
                            }
                        }
                    }

                    if (enqueue)
                    {
                        clickQueue.Enqueue(evt);
                    }
                }
            }
        }
    }

    void onPressStarted(PressStartedEvent evt)
    {
        if (!evt.IsPrimaryPress())
        {
            if (dragAnimator != null && dragAnimator.Dragged != null)
            {
                if (!IgnoreFirst)
                {
                    Cancel();
                }
            }
        }
    }

    bool isClickAllowed(EntityComponent entity)
    {
        bool clickIsAllowed = true;

        // Only on mobile platforms, a target-selection click on an entity that can start a valid
        // drag arrow or drag-to-play is refused; every other case is allowed.
        if (Application.isMobilePlatform)
        {
            var selectionWithTarget = offer as SelectionWithTargets;
            if (selectionWithTarget == null)
            {
                clickIsAllowed = true;
            }
            else if (selectionWithTarget.Message.IgnoreFirst)
            {
                clickIsAllowed = true;
            }
            else if (dragAnimator.IsDragArrowValid(selectionWithTarget, entity.EntityID) ||
                     dragAnimator.IsDragToPlayValid(selectionWithTarget, entity.EntityID))
            {
                clickIsAllowed = false;
            }
            else
            {
                clickIsAllowed = true;
            }
        }

        return clickIsAllowed;
    }

    void processClicks()
    {
        if (Running)
        {
            if (clickQueue.Count > 0)
            {
                while (clickQueue.Count > 0)
                {
                    var evt = clickQueue.Dequeue();

                    EntityComponent entity;

                    // check for if something is being dragged
                    if (evt.Card.TryGetOne(out entity) && DragMode == ClickAndDragAnimator.DragMode.Card && entity == DraggedCard)
                    {
                        entity = GetMouseEntity();
                    }
                    // select it if selectable
                    if (entity != null && Indicators.Selectable.Contains(entity.EntityID))
                    {
                        Select(entity.EntityID);
                    }
                    else
                    {
                        // A click that misses every selectable entity while the hints target the
                        // spell area and the pointer is over it is skipped, with no feedback and
                        // no cancel.
                        if (Indicators.TargetSpellArea() && OverSpellArea())
                        {
                            continue;
                        }

                        if (entity != null)
                        {
                            // spawn the fail feedback message
                            commandExecutor.Execute(new ShowFailFeedback(entity, offer));
                        }

                        // cancel the offer if we're dragging a card
                        if (DraggedCard != null && !IgnoreFirst)
                        {
                            Cancel();
                        }
                    }
                }
            }
            else
            {
                // With no queued click, a press that ended during a card drag also cancels, which
                // covers a drop on nothing clickable.
                if (input.AnyPressEnded)
                {
                    // cancel the offer if we're dragging a card
                    if (DraggedCard != null && !IgnoreFirst)
                    {
                        Cancel();
                    }
                }
            }
        }
        else
        {
            // Clearing here keeps clicks made while no offer ran from being applied to the next
            // offer.
            clickQueue.Clear();
        }
    }

    SOLNEREXCoroutine activeAction = null;

    bool assertNotBusy()
    {
        // Allows one action coroutine at a time; a second request during a running one is warned
        // about and refused.
        bool isBusy = activeAction != null && activeAction.Active;
        if (isBusy)
        {
            Debug.LogWarning("Already processing a selection action.");
        }
        return !isBusy;
    }

    public void Cancel()
    {
        if (assertNotBusy())
        {
            activeAction = new SOLNEREXCoroutine(this, cancel());
        }
    }

    string phaseString
    {
        get
        {
            // Null while the playmat has no phase, otherwise the phase's name, which is passed to
            // the tutorial triggers.
            Phases? phase = selectionPlaymat.Phase;
            return phase != null ? selectionPlaymat.Phase.ToString() : null;
        }
    }

    IEnumerator cancel()
    {
        // The conditions are checked again after the trigger because the offer or its buttons may
        // change while the tutorial routine yields.
        if (Running && Buttons.AllowCancel)
        {
            var trigger = new CancelClickTrigger(phaseString);
            IEnumerator routine = tutorial.SignalTrigger(trigger);
            // Stepping the tutorial routine by hand forwards each of its yielded values, so this
            // coroutine waits exactly as long as the routine does.
            while (routine.MoveNext())
            {
                yield return routine.Current;
            }

            if (!trigger.Denied && Running && Buttons.AllowCancel)
            {
                offer.Cancel();
            }
        }
    }

    public void Confirm()
    {
        if (assertNotBusy())
        {
            activeAction = new SOLNEREXCoroutine(this, confirm());
        }
    }

    IEnumerator confirm()
    {
        if (Running && Buttons.AllowConfirm)
        {
            var trigger = new ConfirmClickTrigger(phaseString);
            IEnumerator routine = tutorial.SignalTrigger(trigger);
            while (routine.MoveNext())
            {
                yield return routine.Current;
            }

            // Same pattern as cancel: confirm only if the tutorial did not deny it and confirm is
            // still allowed.
            if (!trigger.Denied && Running && Buttons.AllowConfirm)
            {
                offer.Confirm();
            }
        }
    }

    public void Pass()
    {
        if (assertNotBusy())
        {
            activeAction = new SOLNEREXCoroutine(this, pass());
        }
    }

    IEnumerator pass()
    {
        if (Running && Buttons.AllowPass)
        {
            var trigger = new PassClickTrigger(phaseString);
            IEnumerator routine = tutorial.SignalTrigger(trigger);
            while (routine.MoveNext())
            {
                yield return routine.Current;
            }

            // Same pattern as cancel: pass only if the tutorial did not deny it and pass is still
            // allowed.
            if (!trigger.Denied && Running && Buttons.AllowPass)
            {
                offer.Pass();
            }
        }
    }

    public void Select(EntityID entity)
    {
        Select(new SelectRequest(entity));
    }

    public void Select(SelectRequest request)
    {
        if (assertNotBusy())
        {
            activeAction = new SOLNEREXCoroutine(this, select(request));
        }
        else
        {
            // A refused request is answered at once with failure, so every request gets exactly
            // one Done call.
            request.Done(false);
        }
    }

    IEnumerator select(SelectRequest request)
    {
        bool success = false;
        if (Running && Indicators.Selectable.Contains(request.EntityID))
        {
            ClientTrigger trigger = getSelectEntityTrigger(request.EntityID);

            if (trigger == null)
            {
                // No trigger exists for offers that are neither a target selection nor a mulligan,
                // or for a target selection in another step; the request then ends with
                // Done(false).
                Debug.LogError("Unimplemented SelectTrigger");
            }
            else
            {
                IEnumerator routine = tutorial.SignalTrigger(trigger);
                while (routine.MoveNext())
                {
                    yield return routine.Current;
                }

                if (!trigger.Denied && Running && Indicators.Selectable.Contains(request.EntityID))
                {
                    success = true;

                    // The predicted play is issued before the offer receives the selection.
                    predictPlay(request.EntityID);

                    offer.Select(request.EntityID);
                }
            }
        }

        request.Done(success);
    }

    void predictPlay(EntityID entity)
    {
        EntityComponent draggedCard = DraggedCard;
        if (draggedCard != null)
        {
            EntityComponent draggedComponent = selectionModel.Entities.All[draggedCard.EntityID];
            EntityComponent otherComponent = selectionModel.Entities.All[entity];

            // Prediction runs only when a card dragged from player 1's hand or reaction pile is
            // dropped on a play area.
            if (draggedComponent.IsDirectChildOf(selectionModel.Entities.Player1.Hand) ||
                draggedComponent.IsDirectChildOf(selectionModel.Entities.Player1.ReactionPile))
            {
                CardTypes? type = CardUtil.CardType(draggedComponent);

                if (otherComponent.IsPlayArea())
                {
                    if (draggedCard.Parent.IsHand() || draggedCard.Parent.IsReactionPile())
                    {
                        var cards = SampleUtil.GetCards(MatchCardLayer.PlayAreas);
                        var clickSample = SampleUtil.GetCards(MatchCardLayer.ClickAndDrag);

                        VisibilityConfiguration cgd = cards[draggedCard.Composition];
                        VisibilityConfiguration sample = clickSample[draggedCard.Composition];

                        // The play-area sample takes the transform and visibility of the
                        // click-and-drag sample, so the card starts its predicted move from where
                        // it was dragged.
                        cgd.Transform = sample.Transform;
                        cgd.Show = sample.Show;

                        switch (type)
                        {
                            case CardTypes.Spell:
                                {
                                    // A spell dropped anywhere but a hand is predicted to go to
                                    // player 1's discard.
                                    if (!otherComponent.IsHand())
                                    {
                                        otherComponent = selectionModel.Entities.Player1.Discard;
                                    }
                                }
                                break;
                            case CardTypes.Enchantment:
                                {
                                    // An enchantment goes to the support area with fewer children,
                                    // left on ties: left 2 and right 2 gives left, left 3 and
                                    // right 1 gives right.
                                    if (selectionModel.Entities.Player1.LeftSupportArea.Children.Count <= selectionModel.Entities.Player1.RightSupportArea.Children.Count)
                                        otherComponent = selectionModel.Entities.Player1.LeftSupportArea;
                                    else
                                        otherComponent = selectionModel.Entities.Player1.RightSupportArea;
                                }
                                break;

                        }

                        // A hand destination predicts a cancel instead of a play.
                        if (!otherComponent.IsHand())
                        {
                            CommandUtil.Execute(new PredictPlay(cards, draggedComponent.EntityID, otherComponent.EntityID));
                        }
                        else
                        {
                            CommandUtil.Execute(new PredictCancel(cards, draggedComponent.EntityID, otherComponent.EntityID));
                        }

                    }
                }
            }
        }
    }

    ClientTrigger getSelectEntityTrigger(EntityID entity)
    {
        ClientTrigger trigger = null;

        if (offer is SelectionWithTargets)
        {
            EntityArchIDData data;
            ArchetypeID archetypeID = null;
            // The archetype stays null when the entity carries no EntityArchIDData.
            if (selectionModel.Entities.All[entity].TryGetOne(out data))
            {
                archetypeID = data.Value;
            }

            SelectionWithTargets withTargets = (SelectionWithTargets)offer;
            if (withTargets.Step == SelectionWithTargets.Steps.One)
            {
                trigger = new SelectionStepOneTrigger(archetypeID, entity);
                // Step one also plays the strike sound, which only happens for cards in play that
                // have a sound pack.
                PlayStrikeSound(entity);
            }
            else if (withTargets.Step == SelectionWithTargets.Steps.Two)
            {
                ArchetypeID step1ArchetypeID = null;
                if (selectionModel.Entities.All[withTargets.Step1Selection].TryGetOne(out data))
                {
                    step1ArchetypeID = data.Value;
                }
                // Step two passes both the step one archetype and the clicked one, so the tutorial
                // can judge the pair.
                trigger = new SelectionStepTwoTrigger(step1ArchetypeID, archetypeID, entity);
            }
        }
        else if (offer is MulliganOfferLogic)
        {
            EntityArchIDData data;
            ArchetypeID archetypeID = null;
            if (selectionModel.Entities.All[entity].TryGetOne(out data))
            {
                archetypeID = data.Value;
            }

            // A mulligan pick uses the same step one trigger as a first-step target selection.
            trigger = new SelectionStepOneTrigger(archetypeID, entity);
        }

        return trigger;
    }

    public static HydraSelectionControl Get()
    {
        return Finder.FindOrThrow<HydraSelectionControl>();
    }

    public bool OverSpellArea()
    {
        bool overSpellArea = false;
        // True as soon as any hit has a SubscriptionProvider ancestor whose entity's name marks it
        // as a spell area.
        foreach (var hit in getMouseHits())
        {
            SubscriptionProvider provider = GameObjectUtil.GetComponentOnAncestor<SubscriptionProvider>(hit.Hit.transform);
            EntityComponent e;
            if (provider != null && provider.Data != null && provider.Data.TryGetOne(out e)
                && EntityUtil.IsSpellArea(provider.Data.GetOne<NameData>().Value, e.EntityName))
            {
                overSpellArea = true;
                break;
            }
        }
        return overSpellArea;
    }

    IList<CameraRaycastHit> getMouseHits()
    {
        // Raycasts from the current drag press if there is one, otherwise from the cursor, and
        // returns an empty list if neither exists.
        return getPressHits(dragSelection != null ? dragSelection.DragPress : null);
    }

    IList<CameraRaycastHit> getPressHits(Press press)
    {
        cachedList.Clear();

        if (press != null)
        {
            var sample = press.Current;
            RayUtil.RacastQueryInAllCameras(sample.Position, true, cachedList);
        }
        else
        {
            if (input.Cursor != null)
            {
                RayUtil.RacastQueryInAllCameras(input.Cursor.Value.Position, true, cachedList);
            }
        }
        return cachedList;
    }

    void PlayStrikeSound(EntityID entityID)
    {
        InPlayData data = null;
        EntityComponent entity = match.Entities[entityID];
        if (entity.TryGetOne(out data))
        {
            var inPlay = data.Value;
            // The strike sound plays only for entities whose InPlayData is set and true, and only
            // if they carry a sound pack.
            if (inPlay != null && (bool)inPlay)
            {
                HydraCardSoundPack pack;
                if (entity.TryGetOne(out pack))
                {
                    StartCoroutine(pack.PlayAttackSound(Finder.FindOrThrow<Playmat3DSoundPlayer>(), entity));
                }
            }
        }
    }

    EntityComponent getHitsEntity(IEnumerable<CameraRaycastHit> hits)
    {
        EntityComponent entity = null;
        // Hits are read in the order returned: the first non-card hit ends the search with null,
        // and the dragged card is skipped during a card drag. For hits [dragged card, target card]
        // the result is the target card, and for [board, card] it is null.
        foreach (var hit in hits)
        {
            EntityComponent candidate;
            CardClickDispatcher card = GameObjectUtil.GetComponentOnAncestor<CardClickDispatcher>(hit.Hit.transform);
            if (card == null || card.Data == null || !card.Data.TryGetOne(out candidate))
            {
                break;
            }

            if (candidate == DraggedCard && DragMode == ClickAndDragAnimator.DragMode.Card)
            {
                continue;
            }

            entity = candidate;
            break;
        }

        return entity;
    }

    public EntityComponent GetMouseEntity()
    {
        return getHitsEntity(getMouseHits());
    }

    public EntityComponent GetPressEntity(Press press)
    {
        return getHitsEntity(getPressHits(press));
    }

    void OnDestroy()
    {
        if (eventNotifierManager != null)
        {
            eventNotifierManager.UnRegister("EscapePressed", -1, this.EscapePressed);
        }

        // Listeners of OnDestroyed run once and are then removed.
        onDestroyed.Invoke();
        onDestroyed.RemoveAllListeners();

        input.RemoveListener<PressStartedEvent>(onPressStarted);

        foreach (var c in clickRoots)
        {
            c.RemoveListener<CardClicked>(handleClick);
        }

        if (dragProvider != null)
        {
            dragProvider.Unregister(this);
        }
    }

    public UnityEvent OnDestroyed { get { return onDestroyed; } }
}
