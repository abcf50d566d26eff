/*
 * Base for on/off filters: Activated marks the filter dirty only when its value changes, Reset
 * switches it off, and Active mirrors it.
 */
namespace hydra.deckeditor.data {
  public abstract class BoolFilter : DeckEditFilter {
    bool _Activated;

    public bool Activated {
      get {
        return this._Activated;
      }

      set {
        if (this._Activated != value) {
          this._Activated = value;
          this.markDirty();
        }
      }
    }

    public override void Reset() {
      this.Activated = false;
    }

    public override bool Active {
      get {
        return this.Activated;
      }
    }
  }
}
