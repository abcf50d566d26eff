/*
 * Displays one challenge definition: its name, an icon loaded from Resources, an expansion backer
 * and a progress text of the form progress/required. TransitionIn fires the new-challenge trigger,
 * waits a quarter second of unscaled time and then renders. CountUp then animates the count from
 * the last checked progress toward the current progress, one step per tick. CountUp waits for both
 * an initialized animator and a rendered definition, so Render or TransitionIn must run before it
 * advances.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using offlineChallenges;
using UnityEngine;
using UnityEngine.UI;

namespace zen.src.match.monobehaviours {
  public class ChallengeRenderer : MonoBehaviour {

    private readonly string NewChallengeProperty = "newChallenge";
    private readonly string ChallengeProgressProperty = "challengeProgress";

    [SerializeField]
    private Text nameRenderer = null;
    [SerializeField]
    private Image iconRenderer = null;
    [SerializeField]
    private Image expansionBacker = null;
    [SerializeField]
    private Text progressRenderer = null;
    [SerializeField]
    private Animator animator = null;
    /// <summary>
    /// Seconds of real time between count-up steps. realtimeSinceStartup is not affected by
    /// Time.timeScale.
    /// </summary>
    [SerializeField]
    private float CountUpTick = 1.000f;

    private ChallengeDefinition challengeDefinition;

    public void Render(ChallengeDefinition def) {
      this.challengeDefinition = def;
      this.nameRenderer.text = this.challengeDefinition.Name;
      Sprite sprite = Resources.Load<Sprite>(this.challengeDefinition.Icon);
      if (sprite != null) {
        this.iconRenderer.sprite = sprite;
      } else {
        Debug.LogError("Couldnt find Sprite for " + this.challengeDefinition.Icon);
      }

      this.expansionBacker.gameObject.SetActive(def.HasTag("Expansion"));

      // The shown progress is capped at Required, so a progress of 7 with 5 required shows 5/5.
      this.progressRenderer.text = string.Format("{0}/{1}", Mathf.Min(this.challengeDefinition.LastCheckedProgress, this.challengeDefinition.Required), this.challengeDefinition.Required);
    }

    public IEnumerator CountUp() {
      while (!this.animator.isInitialized || this.challengeDefinition == null) {
        yield return null;
      }
      int percentage = this.challengeDefinition.LastCheckedProgress;
      // Steps stop at the smaller of Progress and Required. For example, last checked 2, progress
      // 4 and required 3 run one step and end at 3/3. If the last checked value already meets that
      // bound, no step runs.
      while (percentage < Mathf.Min(this.challengeDefinition.Progress, this.challengeDefinition.Required)) {

        this.animator.SetTrigger(ChallengeProgressProperty);
        var start = Time.realtimeSinceStartup;
        while (start + CountUpTick > Time.realtimeSinceStartup) {
          yield return null;
        }
        percentage++;
        this.progressRenderer.text = string.Format("{0}/{1}", Mathf.Min(percentage, this.challengeDefinition.Required), this.challengeDefinition.Required);

      }
      // Clears the progress trigger in case the last one set has not been consumed.
      this.animator.ResetTrigger(ChallengeProgressProperty);
    }

    public void Completed() {
    }

    public IEnumerator TransitionIn(ChallengeDefinition def) {
      this.animator.SetTrigger(NewChallengeProperty);
      var time = Time.unscaledTime;
      while (time + 0.25f > Time.unscaledTime) {
        yield return null;
      }
      this.Render(def);
    }
  }
}
