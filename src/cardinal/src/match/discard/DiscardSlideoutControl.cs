using UnityEngine;

namespace cardinal.src.match.discard {
  /// <summary>
  /// The match's discard slideout: which discard pile it shows (Model), once started.
  /// </summary>
  public class DiscardSlideoutControl : MonoBehaviour {
    public readonly DiscardSlideoutModel Model = new DiscardSlideoutModel();

    public bool Initialized { get; private set; }

    private void Start() {
      Initialized = true;
    }

    public void Close() {
      Model.Viewed = null;
    }
  }
}
