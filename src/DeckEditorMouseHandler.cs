/*
 * Turns pointer events in the deck editor into commands. Card drags start and end BeginDrag and
 * EndDrag commands, primary clicks move cards between the collection and the deck, and long
 * touches or non-primary clicks open card info. Listeners are added in start and removed in
 * onDestroy, and the handler registers itself with DragProvider as a drag source. lastDrag holds
 * the one press whose drag is in progress, while activeMousePress and startedOnCard back
 * PressingOnCard.
 */
using cardinal.cards.data;
using cardinal.match.drag;
using cardinal.src.deckEditor;
using cardinal.src.deckEditor.composition.commands;
using cardinal.src.cardsScreen;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.data.composition;
using solnerex.core.events;
using solnerex.core.input;
using solnerex.core.input.click;
using solnerex.core.input.drag;
using hydra.deckeditor.commands;
using hydra.deckeditor.data;
using UnityEngine;

public class DeckEditorMouseHandler : Subscriber<DeckEditorMode>, IDragSource
{
  private CommandExecutor executor;
  private DeckEditScene scene;
  private CardInfoDisplay cardInfo;
  private InputManager input;
  private MouseOverArchetypeProvider mouseOver;
  private DragProvider drag;
  /// <summary>
  /// The press that started the current card drag, or null. No second card drag can begin while
  /// this is set.
  /// </summary>
  private Press lastDrag;
  private bool startedOnCard;
  private MousePress activeMousePress;

  public bool IsDragging { get; private set; }

  protected override void start()
  {
    base.start();
    executor = Finder.FindOrThrow<CommandExecutor>();
    scene = GetComponent<DeckEditScene>();
    cardInfo = Finder.FindOrThrow<CardInfoDisplay>();
    transform.AddListener<DragStartedEvent>(handle);
    transform.AddListener<CardDragStarted>(handle);
    transform.AddListener<DragEndedEvent>(handle);
    transform.AddListener<CardClicked>(handle);
    transform.AddListener<LongPressStartedEvent>(handle);
    Finder.TryFind(out mouseOver);
    input = InputManager.Find();
    input.AddListener<PressStartedEvent>(handlePressStarted);
    Finder.FindOrThrow(out drag);
    drag.Register(this);
  }

  protected override void onDestroy()
  {
    input.RemoveListener<PressStartedEvent>(handlePressStarted);
    transform.RemoveListener<DragStartedEvent>(handle);
    transform.RemoveListener<CardDragStarted>(handle);
    transform.RemoveListener<DragEndedEvent>(handle);
    transform.RemoveListener<LongPressStartedEvent>(handle);
    transform.RemoveListener<CardClicked>(handle);
    drag.Unregister(this);
  }

  private void handle(DragStartedEvent evt)
  {
    IsDragging = true;
  }

  private void handle(CardDragStarted evt)
  {
    // Collection cards start a drag in any direction; deck cards start one only when the press is
    // not moving vertically.
    if (lastDrag == null && evt.Press.IsPrimaryPress())
    {
      var from = GameObjectUtil.GetComponentInVisualAncestry<ArchetypeStackCardRenderer>(evt.Press.Down.Hit.Value.Transforms);

      var src = from.Model.GetOne<ArchetypeSourceData>().Source;
      if (src == ArchetypeSourceData.Sources.Collection || !evt.Press.IsDraggingVertically())
      {
        lastDrag = evt.Press;
        executor.Execute(new BeginDrag(data, evt.Press));
      }
    }
  }

  private void handle(DragEndedEvent evt)
  {

    // Only the press that began the drag can end it, but IsDragging is cleared for any drag that
    // ends.
    if (evt.Press == lastDrag)
    {
      lastDrag = null;
      executor.Execute(new EndDrag(data, evt.Press));
    }
    IsDragging = false;
  }

  private void handle(LongPressStartedEvent evt)
  {
    // A long press opens card info only for touch input, only when card info is allowed, and only
    // for collection cards.
    if (evt.Press is TouchPress)
    {
      IsDragging = false;
      if (cardInfo.Allowed)
      {
        var from = GameObjectUtil.GetComponentInVisualAncestry<ArchetypeStackCardRenderer>(evt.Press.Down.Hit.Value.Transforms);
        if (from == null)
        {
          return;
        }
        var src = from.Model.GetOne<ArchetypeSourceData>().Source;
        if (src == ArchetypeSourceData.Sources.Collection)
        {
          cardInfo.TryShow(from.Model.Archetype.ArchetypeID);
        }
      }
    }
  }

  private void handle(CardClicked evt)
  {
    var cardRenderer = GameObjectUtil.GetComponentInVisualAncestry<ArchetypeStackCardRenderer>(evt.Press.Down.Hit.Value.Transforms);
    if (cardRenderer != null)
    {
      // A primary click on a collection card moves it into the deck; a click on a card from any
      // other source moves it out.
      if (evt.Press.IsPrimaryPress())
      {
        var src = cardRenderer.Model.GetOne<ArchetypeSourceData>();
        if (src.Source == ArchetypeSourceData.Sources.Collection)
        {
          executor.Execute(new MoveToDeck(scene, cardRenderer.Model.Archetype, true));
        }
        else
        {
          executor.Execute(new MoveFromDeck(scene, cardRenderer.Model.Archetype));
        }
      }
      else if (cardInfo.Allowed && !drag.IsDragging)
      {
        cardInfo.TryShow(cardRenderer.Model.Archetype.ArchetypeID);
      }
    }
  }

  public bool PressingOnCard
  {
    // True while a mouse press that began over a card is still held, meaning its Up has no value
    // yet.
    get { return startedOnCard && activeMousePress != null && !activeMousePress.Up.HasValue; }
  }

  private void handlePressStarted(PressStartedEvent evt)
  {
    // A new press is recorded only after the previous one has been released, so a second press
    // during a hold leaves the tracked press unchanged.
    if (activeMousePress == null || activeMousePress.Up.HasValue)
    {
      if (evt.Press.IsPrimaryPress())
      {
        // Touch presses give null here, so startedOnCard is false for them.
        activeMousePress = evt.Press as MousePress;
        if (activeMousePress == null)
        {
          startedOnCard = false;
        }
        else
        {
          // mouseOver is found with TryFind and may be absent; without it, no press counts as
          // starting on a card.
          startedOnCard = (mouseOver != null && mouseOver.MouseOverCard != null);
        }
      }
    }
  }

  public static DeckEditorMouseHandler Find()
  {
    return Finder.FindOrThrow<DeckEditorMouseHandler>();
  }
}
