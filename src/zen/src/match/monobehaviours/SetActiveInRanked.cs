using solnerex.core;
using hydra.enums;
using UnityEngine;

namespace zen.src.match.monobehaviours
{
  /// <summary>
  /// Chooses once, at Start, whether this object shows: in ranked (matchmade, PBM) matches it takes activeInRanked,
  /// otherwise the opposite.
  /// </summary>
  public class SetActiveInRanked : MonoBehaviour
  {
    [SerializeField]
    private bool activeInRanked = false;

    private void Start()
    {
      var model = Finder.FindOrThrow<MatchModel>();

      if (model.MatchType == MatchType.PBM)
      {
        gameObject.SetActive(activeInRanked);
      }
      else
      {
        gameObject.SetActive(!activeInRanked);
      }
    }
  }
}
