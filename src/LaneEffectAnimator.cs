/*
 * Wraps an Animator's parameters for a card attacking across a lane. StartAttacking,
 * StopAttacking, Hit and EndHit write parameters, and InTransition checks whether layer 0 has
 * settled into the state those flags imply.
 */
using UnityEngine;

public class LaneEffectAnimator : EffectAnimator
{
	public bool CanAttack
	{
		get
		{
			return animator.GetBool("CanAttack");
		}
		set
		{
			animator.SetBool("CanAttack", value);
		}
	}

	public bool IsAttacking
	{
		get
		{
			return animator.GetBool("IsAttacking");
		}
	}

	public bool Instant
	{
		get
		{
			return animator.GetBool("Instant");
		}
	}

	public void StartAttacking(bool player1controlling, bool right)
	{
		// PlayerOneTwo is 0 for player one and 1 otherwise; LeftRight is 1 for the right lane.
		float playerParam = player1controlling ? 0.0f : 1;
		animator.SetFloat("PlayerOneTwo", playerParam);
		float laneParam = right ? 1.0f : 0;
		animator.SetFloat("LeftRight", laneParam);
		animator.SetBool("IsAttacking", true);
	}

	public void StopAttacking(bool instant)
	{
		animator.SetBool("Instant", instant);
		animator.SetBool("IsAttacking", false);
	}

	public void Hit(bool player1controlling, int damage)
	{
		float playerParam = player1controlling ? 0.0f : 1;
		animator.SetFloat("PlayerOneTwo", playerParam);
		animator.SetInteger("Damage", damage);
		// Hit stays true until EndHit clears it.
		animator.SetBool("Hit", true);
	}

	public void EndHit()
	{
		animator.SetBool("Hit", false);
	}

	public bool InTransition
	{
		get
		{
			string attackClip;

			if (IsAttacking)
			{
				attackClip = "Base.AttackingIdle";
			}
			else if (CanAttack)
			{
				attackClip = "Base.anim_card_idle_up";
			}
			else
			{
				attackClip = "Base.anim_card_resting";
			}

			// True while layer 0 is blending, or while its current state differs from the one
			// expected for the current flags.
			return animator.IsInTransition(0) ||
				!animator.GetCurrentAnimatorStateInfo(0).IsName(attackClip);
		}
	}
}
