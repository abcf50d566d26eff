/*
 * Decides once, in `Awake`, whether the button shows. It is shown only when a tournament provider
 * is found and has no active tournaments. A missing provider or any active tournament hides it.
 */
using UnityEngine;
using UnityEngine.UI;
using solnerex.core;
using solnerex.core.asynctournament;
using solnerex.core.tournament;

namespace cardinal.src.landing
{
  public class DisableButtonWhenGauntlet : MonoBehaviour
  {
    [SerializeField]
    private Button button = null;

    private void Awake()
    {
      AsyncTournamentsProvider asyncTournamentProvider = AsyncTournamentsProvider.Find();
      if(asyncTournamentProvider != null && asyncTournamentProvider.ActiveTournaments.IsEmpty())
      {
        button.gameObject.SetActive(true);
      }
      else
      {
        button.gameObject.SetActive(false);
      }
    }
  }
}
