/*
 * Writes the EntityComponent's child count to a Text whenever dirtyUpdate runs. The label is blank
 * below minToShow, and its colour comes from colors, indexed by count and clamped to the last
 * entry.
 */
using UnityEngine;
using U = UnityEngine.UI;
using solnerex.core.match;
using System.Linq;
using zen.data;

namespace zen.src.match.monobehaviours {

  [RequireComponent(typeof(U.Text))]
  public class PileCountRenderer : VersionedSubscriber<EntityComponent> {
    [SerializeField]
    private int minToShow = 2;

    [SerializeField]
    private Color[] colors = new Color[0];

    private U.Text label = null;

    /// <summary>
    /// Starting at -1 makes the first dirtyUpdate always write the label, even for a count of 0.
    /// </summary>
    private int previousCount = -1;

    void Awake() {
      label = GetComponent<U.Text>();
      label.text = "";
    }

    protected override void dirtyUpdate() {
      int count = Data.GetOne<EntityComponent>().Children.Count();
      if(count != previousCount) {
        if(count >= minToShow) {
          label.text = count.ToString();
          if(colors.Length > 0) {
            label.color = colors[count >= colors.Length ? colors.Length - 1 : count];
          }
        } else {
          label.text = "";
        }
      }
      previousCount = count;
      base.update();
    }
  }
}
