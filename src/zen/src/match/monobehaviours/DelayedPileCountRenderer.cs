/*
 * Shows a pile's child count on a Text, but only when the "UpdateCount" signal arrives, not on
 * every data change. Counts below minToShow blank the label, and higher counts pick a colour from
 * colors. If an Animator is present, the Show and Hide parameters are driven too.
 */
using UnityEngine;
using UnityEngine.UI;
using solnerex.core.match;
using System.Linq;
using solnerex.core;

namespace zen.src.match.monobehaviours {
  [RequireComponent(typeof(Text))]
  public class DelayedPileCountRenderer : SubscriptionProviderSignalReceiver {
    [SerializeField]
    private int minToShow = 2;

    [SerializeField]
    private Color[] colors = new Color[0];

    private Text label = null;
    private Animator animator = null;
    /// <summary>
    /// Starts at 0, so a first count of 0 changes nothing on screen.
    /// </summary>
    private int previousCount = 0;

    void Awake() {
      label = GetComponent<Text>();
      animator = GetComponent<Animator>();
      label.text = "";
    }

    public override void Handle(string signal) {
      if(signal == "UpdateCount") {
        int count = Data.GetOne<EntityComponent>().Children.Count();
        if(count != previousCount) {
          if(count >= minToShow) {
            label.text = count.ToString();
            if(colors.Length > 0) {
              // The count is the index, clamped to the last entry: with four colours, a count of 2
              // uses colors[2] and a count of 7 uses colors[3].
              label.color = colors[count >= colors.Length ? colors.Length - 1 : count];
            }
            if(animator != null) {
              animator.SetTrigger("Show");
              animator.SetBool("Hide", false);
            }
          } else {
            label.text = "";
            if(animator != null) {
              animator.SetTrigger("Hide");
              animator.SetBool("Show", false);
            }
          }
        }
        previousCount = count;
      }
    }
  }
}
