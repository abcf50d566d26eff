using System.Collections;
using solnerex.core;
using solnerex.core.commands;
using zen.src.match.monobehaviours;

namespace hydra.tutorials.commands
{
    /// <summary>
    /// Shows the scene's highlight named by the action's key and waits until the highlight is
    /// dismissed.
    /// </summary>
    public class ShowHighlightMessageCommand : Command
    {
        private readonly ShowHighlightMessage action;

        public ShowHighlightMessageCommand(ShowHighlightMessage action)
        {
            this.action = action;
        }

        protected override IEnumerator execute()
        {
            yield return Finder.FindOrThrow<HighlightRenderer>().Show(action.key);
        }
    }
}
