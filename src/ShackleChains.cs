using UnityEngine;
using System.Collections;

/// <summary>
/// Drives the shackle animators; every animator must reach SHACKLE_ON_IDLE before the shackled flag
/// is applied.
/// </summary>
public class ShackleChains : MonoBehaviour 
{
	[SerializeField]
	Animator[] animators;

	bool initialized;
	bool unshackled;

	const string SHACKLE_ON_IDLE      = "anim_shackle_in";
	const string SHACKLE_OFF_IDLE     = "anim_shackle_out_idle";

	[SerializeField]
	string unshackleSound = "Fx_shackleoff";

	IEnumerator Start()
	{
		foreach(Animator anim in animators)
		{
			anim.SetBool("death01", false);
			anim.SetBool("death02", true);
			anim.SetTrigger("shackling");
		}

		foreach(Animator anim in animators)
		{
			// Waits on each animator in turn, so Start finishes only once all of them have reached
			// the idle state.
			while(!anim.GetCurrentAnimatorStateInfo(0).IsName(SHACKLE_ON_IDLE))
			{
				yield return null;
			}
		}

		// This scheme is used as a possible work around for the fact the the
		// shackling coroutine can run late relative to the unshackling.
		// By splitting this into two methods, we ensure the correct state is 
		// set.
		initialized = !unshackled;
		updateShackledState(true);
	}

	/// <summary>
	/// Does nothing until Start has finished and never after Unshackle, so a late Start or OnEnable
	/// cannot shackle again.
	/// </summary>
	void updateShackledState(bool state)
	{
		if (initialized && !unshackled)
		{
			for (int i = 0; i < animators.Length; ++i)
			{
				animators[i].SetBool("shackled", state);
			}
		}
	}

	void OnEnable()
	{
		// This updater is used to fix a problem where disabling and enabling
		// the gameObject drops the animator.SetBool("shackled")
		// as a fix-hack to work around it, reapply it when we are enabled.
		updateShackledState(true);
	}

	public void Unshackle()
	{
		unshackled = true;
		AudioController.Play(unshackleSound);
		
		foreach(Animator anim in animators)
		{
			
			anim.SetBool("shackled", false);
			
			anim.SetTrigger("unshackling");
			
		}
		// Cleared so any later updateShackledState call leaves the shackled flag off.
		initialized = false;
	}
	
	/// <summary>
	/// True while any animator is in transition or not yet in SHACKLE_OFF_IDLE; an empty animators
	/// array gives false.
	/// </summary>
	public bool UnshackleAnimating
	{
		get
		{
			bool running = false;
			foreach(Animator anim in animators)
			{	
				AnimatorStateInfo state = anim.GetCurrentAnimatorStateInfo(0);
				
				if (anim.IsInTransition(0) || (!state.IsName(SHACKLE_OFF_IDLE)))
				{
					running = true;
					break;
				}
			}
			return running;
		}
	}
}
