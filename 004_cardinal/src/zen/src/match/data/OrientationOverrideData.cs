using solnerex.core.data.composition;

namespace zen.src.match.data {
  /// <summary>
  /// The quarter turns a player gives a tile before placing it, kept in 0..3 on top of the tile's
  /// own orientation; Reset takes them back.
  /// </summary>
  public class OrientationOverrideData : VersionedDataComponent {
    private int orientation;

    public int Orientation {
      get { return orientation; }
    }

    public void RotateRight() {
      RotateTo(orientation + 1);
    }

    public void RotateLeft() {
      RotateTo(orientation + 3);
    }

    public void RotateTo(int value) {
      orientation = value % 4;
      markDirty();
    }

    public void Reset() {
      RotateTo(0);
    }
  }
}
