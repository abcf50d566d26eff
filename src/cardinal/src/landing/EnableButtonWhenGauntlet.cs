/*
 * This is the mirror of `DisableButtonWhenGauntlet`. The button is hidden only when a provider is
 * found with no active tournaments, and it is shown otherwise, including when no provider is
 * found.
 */
using solnerex.core;
using solnerex.core.asynctournament;
using solnerex.core.tournament;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.landing
{
  public class EnableButtonWhenGauntlet : MonoBehaviour
  {
    [SerializeField]
    private Button button = null;

    private void Awake()
    {
      AsyncTournamentsProvider asyncTournamentProvider = AsyncTournamentsProvider.Find();
      if(asyncTournamentProvider != null && asyncTournamentProvider.ActiveTournaments.IsEmpty())
      {
        button.gameObject.SetActive(false);
      }
      else
      {
        button.gameObject.SetActive(true);
      }
    }
  }
}
