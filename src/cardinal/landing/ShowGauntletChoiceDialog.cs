/*
 * Handles a click on the gauntlet entry. The click is ignored while the landing navigation is
 * already leaving. Otherwise the choice list is rebuilt from active tournaments whose state is
 * neither Unknown nor Concluded. With exactly one choice, that tournament is selected, leaving is
 * signalled and the scene changes to the gauntlet straight away. Any other count, including zero,
 * goes through `onChoicesSet`, and a later selection stores the chosen tournament ID and changes
 * scene. `Start` must have run first, since it fetches the provider and navigation authority that
 * `onClick` uses.
 */
using System.Collections;
using System.Collections.Generic;
using solnerex.core;
using solnerex.core.asynctournament;
using solnerex.core.commands;
using solnerex.core.data.composition;
using solnerex.core.tournament;
using cardinal.src.data;
using cardinal.src.landing;
using cardinal.src.scenes.transitions.scenetransitions;
using cardinal.src.ui;
using UnityEngine;
using System.Linq;

namespace cardinal.landing
{
  [RequireComponent(typeof(Animator))]
  public sealed class ShowGauntletChoiceDialog : ShowChoiceDialog
  {
    [SerializeField]
    private SelectableListItem basicGauntletTile = null;

    private AsyncTournamentsProvider asyncTournamentProvider;
    private LandingNavigationAuthority navAuthority;

    private void Start()
    {
      GetComponent<Animator>().SetInteger("LockStatus", 0);
      this.asyncTournamentProvider = AsyncTournamentsProvider.Find();
      this.navAuthority = Finder.FindOrThrow<LandingNavigationAuthority>();
    }

    protected override IEnumerator onClick()
    {
      if (!this.navAuthority.Leaving)
      {
        this.setChoices();
        // An empty list also takes the else branch.
        if (this.choices.List.Count == 1)
        {
          // The cast holds because `setChoices` fills the list only with
          // `GauntletPrefabDataComponent` items.
          GauntletPrefabDataComponent tourneyData = (GauntletPrefabDataComponent)this.choices.List[0];
          this.asyncTournamentProvider.SelectedTournamentID = tourneyData.TournamentID;
          // Leaving is signalled before the scene change, so further clicks fail the `Leaving`
          // check.
          this.navAuthority.SignalLeaving();
          yield return new ChangeScene(SceneName.Gauntlet).Execute();
        }
        else
        {
          yield return this.onChoicesSet();
        }
      }
    }

    protected override void setChoices()
    {
      // For example, states Open, Concluded and Unknown keep only the Open tournament. Each kept
      // definition becomes a tile built from `basicGauntletTile`.
      var filteredList = asyncTournamentProvider.ActiveTournaments
        .Where(def => this.asyncTournamentProvider.GetTournamentState(def.ID) != States.Unknown && this.asyncTournamentProvider.GetTournamentState(def.ID) != States.Concluded)
        .Select(def => new GauntletPrefabDataComponent(basicGauntletTile, def.ID));

      var list = new List<PrefabDataComponent<SelectableListItem>>(filteredList);
      this.choices = new SelectOneFromList<PrefabDataComponent<SelectableListItem>>(list);
    }

    protected override IEnumerator onSelectionMade(DataComponent selection)
    {
      // A selection of any other component type gives null here, and nothing happens.
      GauntletPrefabDataComponent selected = selection as GauntletPrefabDataComponent;
      if(selected != null)
      {
        asyncTournamentProvider.SelectedTournamentID = selected.TournamentID;
        yield return new ChangeScene(SceneName.Gauntlet).Execute();
      }
    }
  }
}
