/*
 * Positions and shows deck editor list items. updateCards maps each data index to a layout slot
 * and writes a global transform and TransformData parented to the list. It shows an item only if
 * its slot's bounds intersect the VisibleArea, or always when there is no VisibleArea. Components
 * are fetched once in awake.
 */
using UnityEngine;
using System.Collections.Generic;
using solnerex.core.data.composition;
using solnerex.core.rendererManagement;
using solnerex.core.layout.itemlist;
using solnerex.core.rendererManagement.configData;
using solnerex.core.layout.bounds;

namespace solnerex.core.layout.itemlist {
  [RequireComponent(typeof(LayoutBounds))]
  public class DeckEditorListAnimator : RenderRequester {
    ILayoutConfiguration Configuration;
    ItemList list;

    protected VisibleArea visibleArea { get; private set; }

    LayoutBounds bounds;

    /// <summary>
    /// Reused between calls: calculateVisibleItems clears it, so a returned set is only valid until
    /// the next call.
    /// </summary>
    HashSet<int> visibleIndicies = new HashSet<int>();

    protected override void awake() {
      this.list = GetComponent<ItemList>();
      this.bounds = GetComponent<LayoutBounds>();

      this.Configuration = GameObjectUtil.GetMonoInterface<ILayoutConfiguration>(this.transform);

      this.visibleArea = GetComponent<VisibleArea>();

      // Without LayoutBounds the object is deactivated so that no layout updates run.
      if (this.bounds == null) {
        Debug.LogError("Simple Animator requires a LayoutBounds.");
        gameObject.SetActive(false);
      }
    }

    HashSet<int> calculateVisibleItems(System.Collections.IList data) {
      visibleIndicies.Clear();
      Bounds visibleBounds = new Bounds();

      for (int i = 0; i < data.Count; i++) {
        int index = this.Configuration.GetLayoutIndex(i);

        // Indices without a layout slot are never visible. Slot bounds are moved to world space as
        // transform position plus item centre, e.g. position (2,0,0) and centre (0,1,0) give
        // centre (2,1,0).
        if (index >= 0 && index < this.Configuration.Layout.Items.Count) {
          Bounds renderBounds = this.Configuration.Layout.Items[index];
          visibleBounds.size = renderBounds.size;
          visibleBounds.center = this.Configuration.Layout.Transforms[index].position + renderBounds.center;

          if (!(this.visibleArea == null)) {
            if (!this.visibleArea.Area.Intersects(visibleBounds)) {
              continue;
            }
          }

          visibleIndicies.Add(i);
        }
      }

      return visibleIndicies;
    }

    protected override void start() { }

    protected override void updateCards(IDictionary<DataComposition, VisibilityConfiguration> cards) {
      if (this.list != null) {
        IList<LocalTransform> transforms = this.Configuration.Layout.Transforms;
        HashSet<int> visibleItems = this.calculateVisibleItems(this.list.Data);
        
        // Items beyond the shorter of the data and transform lists are not updated this pass.
        int itemsToProcess = Mathf.Min(this.list.Data.Count, transforms.Count);
        for (int i = 0; i < itemsToProcess; i++) {
          VisibilityConfiguration config = this.getConfig(cards, (DataComposition)this.list.Data[i]);
          int layoutIndex = this.Configuration.GetLayoutIndex(i);
          // Items without a valid slot are hidden, and the rest of their configuration is left
          // untouched.
          if (layoutIndex < 0 || layoutIndex >= transforms.Count) {
            config.Show = false;
            continue;
          }
          config.Transform = transforms[layoutIndex].ToGlobal(this.list.transform);
          config.Show = visibleItems.Contains(i);
        
          // TransformData is added on first use and otherwise updated in place, so its parent and
          // local transform follow the current layout.
          if (!config.Has<TransformData>()) {
            config.Add(new TransformData(transforms[layoutIndex], this.list.transform));
          } else {
            TransformData transformData = config.GetOne<TransformData>();
            if (transformData.Parent != this.list.transform) {
              transformData.Parent = this.list.transform;
            }
            transformData.LocalTransform = transforms[layoutIndex];
          }
        }
      } else {
        Debug.LogError("List is null.");
      }
    }

    public override int Layer {
      get {
        return 0;
      }
    }
  }
}
