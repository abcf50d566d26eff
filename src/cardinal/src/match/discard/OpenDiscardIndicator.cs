/*
 * Shows the indicator object only while the discard slideout is viewing this entity. The check is
 * redone only when the sum of the model and slideout versions changes. It waits until the slideout
 * is initialized.
 */
using solnerex.core;
using solnerex.core.match;
using UnityEngine;

namespace cardinal.src.match.discard {
  public class OpenDiscardIndicator : Subscriber<EntityComponent> {
    [SerializeField]
    private GameObject indicator = null;

    private DiscardSlideoutControl discardSlideout;
    private ulong cached;

    private void Awake() {
      indicator.SetActive(false);
    }

    protected override void start() {
      base.start();
      solnerex.core.Finder.FindOrThrow(out discardSlideout);
    }

    protected override void modelChanged() {
      base.modelChanged();
      // Resetting the cache forces a recheck for the new model.
      cached = 0;
    }
    protected override void update() {
      base.update();
      if (discardSlideout.Initialized && this.model != null) {
        ulong version = this.model.Version + discardSlideout.Model.Version;
        if (cached != version) {
          cached = version;
          var viewed = discardSlideout.Model.Viewed;
          indicator.SetActive(viewed != null && viewed.EntityID == this.model.EntityID);
        }
      }
    }

  }
}
