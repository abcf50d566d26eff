using solnerex.core.data.composition;

namespace zen.src.match.data {
  /// <summary>
  /// Whether the entity may be picked by the player now; a selection sets and clears it.
  /// </summary>
  public class SelectableData : VersionedDataComponent {
    private bool interactable;

    public bool Interactable {
      get { return interactable; }
      set {
        if (interactable == value)
          return;
        interactable = value;
        markDirty();
      }
    }
  }
}
