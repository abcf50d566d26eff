/*
 * Sets up a fountain number. Path 0 keeps a zero offset; any other path picks a random point
 * inside the unit circle for the Horizontal and Vertical parameters. It then resets both the
 * effect and text animators.
 */
using UnityEngine;

namespace cardinal.src.match.effects {
  public class EntityDamageTextFountainEffect : DamageTextEffectBase {
    public override void Init(int damageAmount, int path,
        bool isPlayer1, bool isHealing, int index, EntityDamageTextEffectController controller) {

      base.Init(damageAmount, path, isPlayer1, isHealing, index, controller);
      Vector2 random = Vector2.zero;
      if (path != 0) {
        random = UnityEngine.Random.insideUnitCircle;
      }
      textEffectAnimator.SetFloat("Horizontal", random.x);
      textEffectAnimator.SetFloat("Vertical", random.y);
      textEffectAnimator.SetInteger("Path", path);
      textEffectAnimator.SetInteger("DamageAmount", damageAmount);
      textEffectAnimator.SetBool("IsPlayer1", isPlayer1);
      textEffectAnimator.SetTrigger("Reset");
      text.GetComponent<Animator>().SetTrigger("Reset");
    }
  }
}
