/*
 * Pairs a list-item prefab with a tournament ID. `configureInstance` passes the ID to the created
 * instance's `GauntletRenderer`, which reads it in `Start`.
 */
using cardinal.src.data;
using solnerex.core.tournament;
using solnerex.core.asynctournament;

namespace cardinal.src.landing
{
  public class GauntletPrefabDataComponent : PrefabDataComponent<SelectableListItem>
  {
    public readonly TournamentID TournamentID;

    public GauntletPrefabDataComponent(SelectableListItem prefab, TournamentID tournamentID) : base(prefab)
    {
      this.TournamentID = tournamentID;
    }

    protected override void configureInstance()
    {
      Instance.GetComponent<GauntletRenderer>().TournamentID = this.TournamentID;
    }
  }
}
