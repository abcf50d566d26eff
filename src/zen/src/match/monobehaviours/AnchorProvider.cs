/*
 * Scene component that holds Animator anchors for the dedication, bank, favor-to-honor and
 * emperor-exchange views, each paired with a public shown flag, plus a results flag. It has no
 * logic, so other code reads and sets these fields.
 */
using solnerex.core.networking;
using solnerex.core.animation;
using UnityEngine;
using zen.src.match.monobehaviours.renderers;

namespace zen.src.match.monobehaviours {
  public class AnchorProvider : MonoBehaviour {

    public Animator DedicationRoot = null;
    public CustomChoiceRenderer DedicationChoiceRoot = null;
    public bool dedicationShown = false;

    public Animator BankRoot = null;
    public bool bankShown = false;

    public Animator FavorToHonorRoot = null;
    public bool favorToHonorShown = false;

    public Animator EmperorExchangeChoiceRoot = null;
    public bool EmperorExchangeChoiceShown = false;

    public bool resultsShown = false;
  }
}
