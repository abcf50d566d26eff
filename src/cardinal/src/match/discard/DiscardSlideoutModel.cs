using solnerex.core.match;

namespace cardinal.src.match.discard {
  /// <summary>
  /// The discard pile entity the slideout is showing, or null while it is closed.
  /// </summary>
  public class DiscardSlideoutModel : VersionedModel {
    private EntityComponent viewed;

    public EntityComponent Viewed {
      get { return viewed; }
      set {
        if (viewed != value) {
          viewed = value;
          markDirty();
        }
      }
    }
  }
}
