/*
 * Opens the gauntlet info dialog for a tournament and its progress, which may be null, as the
 * store passes it. It wraps both in a DataComposition and waits, through an interruptible
 * ShowDialog, until the dialog command finishes.
 */
using System.Collections;
using cardinal.src.dialogs;
using solnerex.core;
using solnerex.core.asynctournament;
using solnerex.core.commands;
using cardinal.src.ui.commands;
using solnerex.core.data.composition;

namespace cardinal.src.gauntlet
{
    public class ShowGauntletInfo : Command
    {
        private readonly AsyncTournamentDefinition tournamentDef;
        private readonly AsyncTournamentProgress progress;

        private InterruptableCommand dialog;

        public ShowGauntletInfo(AsyncTournamentDefinition tDef, AsyncTournamentProgress p)
        {
            tournamentDef = tDef;
            progress = p;
        }

        protected override IEnumerator execute()
        {
            IDialog dialogToDisplay = CommonDialogs.Find().GauntletInfo;
            DataComposition dialogData = new DataComposition(new AsyncTournamentDataComponent(tournamentDef, progress));

            dialog = new ShowDialog(dialogToDisplay, dialogData).WithInterrupt();
            yield return Finder.FindOrThrow<CommandExecutor>().Execute(dialog);
        }
    }
}
