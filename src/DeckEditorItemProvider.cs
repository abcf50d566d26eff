/*
 * Supplies item sizes to an item list by asking the deck editor renderer provider for the bounds
 * of the data. A null configuration is passed, and the data must be a DataComposition or the cast
 * throws.
 */
using System;
using UnityEngine;
using solnerex.core;
using solnerex.core.layout.itemlist;
using solnerex.core.rendererManagement.configData;
using solnerex.core.data.composition;

public class DeckEditorItemProvider : MonoBehaviour, IItemProvider {
  DeckEditorRendererProvider rendererProvider;

  public Bounds PrecalculateItemSize(object data, bool selected, int index) {
    if (this.rendererProvider == null) {
        // Looked up on first use and cached; FindOrThrow throws if no provider exists.
        rendererProvider = Finder.FindOrThrow<DeckEditorRendererProvider>();
    }

    return this.rendererProvider.GetBoundsForData((DataComposition)data, null);
  }

  public IListItem RequestRenderer(object data, bool selected, int index, LocalTransform startingPosition) {
    throw new InvalidOperationException("RequestRenderer not implemented.");
  }

  public void ReleaseRenderer(IListItem renderer) {
    throw new InvalidOperationException("ReleaseRenderer not implemented.");
  }
}
