using System;
using UnityEngine;

namespace cardinal.src.adventure.draft
{
	/// <summary>
	/// Trigger Script for setting Animation Parameters with Animationevents
	/// </summary>
	class AnimationEventTrigger : MonoBehaviour
	{
		/// <summary>
		/// Animation which will get Animationevents
		/// </summary>
		[SerializeField]
		private Animator animator;
		/// <summary>
		/// Parametername to modify when Triggered is called
		/// </summary>
		[SerializeField]
		private string parameterName;
		/// <summary>
		/// Should the Animationparameter value specificed in Inspector be true or false?
		/// </summary>
		[SerializeField]
		private bool isActive;

		/// <summary>
		/// Sets the Animationparameter Boolvalue to the specified Active State (by Boolean)
		/// </summary>
		public void TriggerAnimationEvent()
		{
			// Uses SetBool, not SetTrigger, so the flag stays at isActive until something else
			// changes it. With a null animator this throws, and a name the controller lacks only
			// logs a warning.
			animator.SetBool(parameterName, isActive);
		}
	}
}
