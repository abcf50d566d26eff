/*
 * Presents several cards at once in the slots of the sibling LayoutArea, treating them as a queue:
 * assigning a card to Card appends it, and assigning null drops the oldest. Each queued card keeps
 * the slot number it was given on entry. updateCards first grows the LayoutArea's item list to
 * cover the highest slot, then places every queued card's config at its slot's transform. All
 * layout items share one bounds value, measured in start from a sample card in the configured
 * display mode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using cardinal.renderer.configData;
using solnerex.core;
using solnerex.core.data.composition;
using solnerex.core.layout;
using solnerex.core.match;
using solnerex.core.rendererManagement.configData;
using UnityEngine;

[RequireComponent(typeof(LayoutArea))]
public class MultiCardPresentArea : CardPresentArea {
  [SerializeField]
  protected ModeData.DisplayMode displayMode = ModeData.DisplayMode.Detailed;
  private LayoutArea layoutArea;

  private Bounds cardBounds;
  /// <summary>
  /// Only ever grows, one entry per slot up to totalDisplayed, each entry a copy of cardBounds.
  /// </summary>
  private readonly List<Bounds> boundsList = new List<Bounds>();

  private VersionedList<EntityComponent> entityList = new VersionedList<EntityComponent>();
  /// <summary>
  /// Slot index for the presentCards entry at the same position. Entries are only added with a
  /// value one above the last, so the list stays increasing.
  /// </summary>
  private List<Int32> layoutSlots = new List<Int32>();
  private List<DataComposition> presentCards = new List<DataComposition>();

  protected override void awake() {
    base.awake();
    if (area != CardPresentArea.Area.Player1MultiPresent && area != CardPresentArea.Area.Player2MultiPresent) {
      Debug.LogWarning("MultiCardPresentArea does not have area selection of type \"Multi\"", this);
    }
  }
  protected override void start() {
    base.start();
    this.layoutArea = this.GetComponent<LayoutArea>();
    var card = SampleUtil.GetFauxCard(displayMode, this.transform);
    this.cardBounds = solnerex.core.rendererManagement.RendererManager.Get().PrefabProvider.GetBoundsForData(card.Key, card.Value);
  }

  /// <summary>
  /// One more than the last queued card's slot, or 0 when the queue is empty. Removals leave the
  /// remaining slots unchanged: queuing A and B gives slots 0 and 1, clearing once leaves slot 1,
  /// and queuing C then gives slot 2 and a total of 3.
  /// </summary>
  private Int32 totalDisplayed {
    get {
      if (layoutSlots.Count == 0) {
        return 0;
      }
      return layoutSlots[layoutSlots.Count - 1] + 1;
    }
  }

  public override DataComposition Card {
    get {
      if (presentCards.Count > 0) {
        return presentCards[0];
      }
      return null;
    }
    // Null removes the front card and its slot together, and does nothing on an empty queue. In
    // either case the entity list is rebuilt from presentCards, so its order matches layoutSlots.
    set {
      if (value == null) {
        if (presentCards.Count > 0) {
          presentCards.RemoveAt(0);
          layoutSlots.RemoveAt(0);
        }
      } else {
        presentCards.Add(value);
        layoutSlots.Add(totalDisplayed);
      }

      // Set from list
      this.entityList.Set(presentCards.Select(x => x.GetOne<EntityComponent>()));
    }
  }

  protected override void updateCards(IDictionary<DataComposition, VisibilityConfiguration> cards) {
    // Update layout items
    updateLayoutItems();

    // Update
    if (totalDisplayed > 0) {
      GlobalTransform area = new GlobalTransform(transform);
      // entityList[i] and layoutSlots[i] describe the same queued card, because both are built
      // from presentCards in the same order.
      for (int i = 0; i < entityList.Count; i++) {
        var cardConfig = getConfig(cards, entityList[i]);
        LocalTransform transform = this.layoutArea.Transforms[layoutSlots[i]];
        cardConfig.Transform = transform.ToGlobal(area);
        cardConfig.Show = true;
        cardConfig.GetOne<ModeData>().Mode = displayMode;
        cardConfig.GetOne<ColliderData>().ColliderDisabled = false;
        cardConfig.GetOne<CardAnimationData>().AtRest = true;
      }
    }
  }

  private void updateLayoutItems() {
    bool changed = false;
    while (boundsList.Count < this.totalDisplayed) {
      boundsList.Add(this.cardBounds);
      changed = true;
    }
    // SetItems is called only when an entry was added, so an unchanged count does not resubmit the
    // list.
    if (changed) {
      layoutArea.SetItems(boundsList);
    }
  }
}
