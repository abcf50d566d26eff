/*
 * A command that starts the HUD draw effect, surge or normal, for the given player. It completes
 * in the same step and does not wait for the particles.
 */
using System.Collections;
using cardinal.match.UI;
using solnerex.core;
using solnerex.core.commands;

namespace cardinal.match.commands {
  public class PlayDrawEffect : Command {
    readonly bool isPlayer1;

    readonly bool isSurge;

    public PlayDrawEffect(bool isPlayer1, bool isSurge) {
      this.isPlayer1 = isPlayer1;
      this.isSurge = isSurge;
    }

    protected override IEnumerator execute() {
      // Throws when no HUDEffects instance is found.
      var hudEffects = Finder.FindOrThrow<HUDEffects>();
      hudEffects.PlayDraw(isPlayer1, isSurge);

      yield break;
    }
  }
}
