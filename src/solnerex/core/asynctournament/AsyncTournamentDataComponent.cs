using solnerex.core.data.composition;

namespace solnerex.core.asynctournament
{
    /// <summary>
    /// A tournament and the account's progress in it, for the screens that show them.
    /// </summary>
    public class AsyncTournamentDataComponent : DataComponent
    {
        public readonly AsyncTournamentDefinition tournamentDefinition;
        public readonly AsyncTournamentProgress progress;

        public AsyncTournamentDataComponent(AsyncTournamentDefinition tournamentDefinition, AsyncTournamentProgress progress)
        {
            this.tournamentDefinition = tournamentDefinition;
            this.progress = progress;
        }
    }
}
