/*
 * Shows a target GameObject when ZenChallenges raises ChallengeCompleted, and hides it on Start
 * and on Clear. It subscribes in Start and unsubscribes in OnDestroy.
 */
using UnityEngine;
using solnerex.core;
using UnityEngine.UI;
using zen.src.challenges;
using UnityEngine.Events;
using solnerex.core.client;

namespace zen.src.match.monobehaviours.renderers {
  public class ChallengeCompletedSubscriber : MonoBehaviour {

    private ZenChallenges challenges;

    [SerializeField]
    private GameObject target = null;

    private void Start (){
      this.challenges = Finder.FindOrThrow<ZenChallenges>();
      this.challenges.ChallengeCompleted.AddListener(ChallengeCompleted);

      // A null target is allowed; every show and hide is then skipped.
      if(this.target != null){
        target.SetActive(false);
      }
    }

    private void ChallengeCompleted (){
      if(this.target != null){
        target.SetActive(true);
      }
    }

    public void Clear (){
      if(this.target != null){
        target.SetActive(false);
      }
    }

    private void OnDestroy (){
      this.challenges.ChallengeCompleted.RemoveListener(ChallengeCompleted);
    }

  }
}
