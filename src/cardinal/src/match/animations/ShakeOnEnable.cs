/*
 * Plays the assigned camera shake each time this object is enabled.
 */
using UnityEngine;

namespace cardinal.src.match.animations
{
	public class ShakeOnEnable : MonoBehaviour
	{
		[SerializeField]
		private CameraShakeDeath effect;

		private void OnEnable()
		{
			effect.PerformShake();
		}
	}
}
