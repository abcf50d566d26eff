/*
 * Base for floating damage and heal numbers. Healing shows "+5", damage shows "-5", and zero
 * damage shows "0". Done reports the effect's index and kind back to its controller.
 */
using UnityEngine;

namespace cardinal.src.match.effects {
  public abstract class DamageTextEffectBase : MonoBehaviour {
    [SerializeField]
    protected Animator textEffectAnimator;
    [SerializeField]
    protected FreeTypePluginTextArea text;
    protected bool isHealing;
    protected int index;
    protected EntityDamageTextEffectController controller;

    private void Awake() {
      text.Text = string.Empty;
    }

    public virtual void Init(int damageAmount, int path,
        bool isPlayer1, bool isHealing, int index, EntityDamageTextEffectController controller) {

      this.isHealing = isHealing;
      this.index = index;
      this.controller = controller;

      if (isHealing) {
        text.Text = string.Format("+{0}", damageAmount.ToString());
      } else {
        text.Text = (damageAmount == 0) ? damageAmount.ToString() : string.Format("-{0}", damageAmount.ToString());
      }
    }

    public void Done() {
      controller.EffectDone(index, isHealing);
    }
  }
}
