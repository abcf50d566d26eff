using solnerex.core.commands;
using solnerex.core.data.composition;

namespace zen.src.match.data {
  /// <summary>
  /// The quarter turns a player gives a tile before placing it, kept in 0..3 on top of the tile's
  /// own orientation; Reset takes them back.
  /// </summary>
  public class OrientationOverrideData : VersionedDataComponent {
    // Seconds a quarter turn takes on screen; Curve runs this long after each turn.
    private const float TurnSeconds = 0.25f;

    private int orientation;
    private Command curve;

    public OrientationOverrideData() {
      // Starts out with a finished curve, so nothing waits before the first turn.
      curve = new Noop();
      curve.MoveNext();
    }

    /// <summary>
    /// The turn last started; Completed once the tile has finished turning.
    /// </summary>
    public Command Curve {
      get { return curve; }
    }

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
      curve = new Wait(TurnSeconds);
      curve.Execute();
    }

    public void Reset() {
      RotateTo(0);
    }
  }
}
