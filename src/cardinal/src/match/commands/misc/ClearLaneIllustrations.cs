using System.Collections;
using solnerex.core;
using solnerex.core.commands;

namespace cardinal.src.match.commands.misc {
    /// <summary>
    /// Takes the lane illustrations off the playmat: hides them if they are shown, then clears
    /// their images.
    /// </summary>
    public class ClearLaneIllustrations : Command {
        protected override IEnumerator execute() {
            PlaymatIllustration illustration;
            if (Finder.TryFind(out illustration)) {
                yield return illustration.Hide();
                illustration.Clear();
            }
        }
    }
}
