/*
 * Damage text effect that, after base initialization, copies path, amount and side into animator
 * parameters and fires Reset so the animation restarts with those values.
 */
using UnityEngine;

namespace cardinal.src.match.effects
{
	public class EntityDamageTextEffect : DamageTextEffectBase
	{	
		public override void Init(int damageAmount, int path, bool isPlayer1, bool isHealing, int index, EntityDamageTextEffectController controller)
		{
			base.Init(damageAmount, path, isPlayer1, isHealing, index, controller);

			textEffectAnimator.SetInteger("Path", path);
			textEffectAnimator.SetInteger("DamageAmount", damageAmount);
			textEffectAnimator.SetBool("IsPlayer1", isPlayer1);
			textEffectAnimator.SetTrigger("Reset");
		}
	}
}
