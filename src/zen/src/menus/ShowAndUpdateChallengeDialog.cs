using System.Collections;
using System.Collections.Generic;
using System.Linq;
using solnerex.core;
using solnerex.core.commands;
using zen.src.challenges;
using zen.src.match.monobehaviours;

namespace zen.src.menus
{
    /// <summary>
    /// Opens the challenge dialog over the current one, counts each active challenge up from the
    /// progress last shown and keeps it as shown, then brings in the challenges that follow the
    /// completed ones. With lockUntilCounted the dialog cannot be closed before the counting ends.
    /// </summary>
    public class ShowAndUpdateChallengeDialog : Command
    {
        private readonly bool lockUntilCounted;

        public ShowAndUpdateChallengeDialog(bool lockUntilCounted)
        {
            this.lockUntilCounted = lockUntilCounted;
        }

        protected override IEnumerator execute()
        {
            ZenChallenges challenges = Finder.FindOrThrow<ZenChallenges>();
            List<offlineChallenges.ChallengeDefinition> shown = challenges.ActiveChallenges.ToList();

            GameChallengeDialogRenderer dialog = DialogRenderer.Top != null
                ? DialogRenderer.Top.Push<GameChallengeDialogRenderer>()
                : Finder.FindOrThrow<GameChallengeDialogRenderer>();
            if (DialogRenderer.Top == null)
            {
                yield return CommandUtil.Execute(dialog.Show());
            }
            dialog.DoneButtonActive(!lockUntilCounted);

            yield return CommandUtil.Execute(dialog.CountUpChallenges(shown));
            // What was counted up is kept as shown, past the next match's reload of the progress.
            challenges.SaveProgress();
            yield return CommandUtil.Execute(dialog.ShowNewChallenges(shown, challenges.ActiveChallenges.ToList()));
            dialog.DoneButtonActive(true);
        }
    }
}
