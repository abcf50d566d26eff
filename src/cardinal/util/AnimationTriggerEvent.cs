using UnityEngine;
using UnityEngine.Events;

namespace cardinal.util
{
	/// <summary>
	/// Invoke a UnityEvent from an animation clip.
	/// </summary>
	public class AnimationTriggerEvent : MonoBehaviour
	{
		[SerializeField]
		private UnityEvent onTrigger = new UnityEvent();

		/// <summary>
		/// Intended to be called from an animation event, which invokes the listeners set up in the
		/// inspector.
		/// </summary>
		public void TriggerEvent()
		{
			this.onTrigger.Invoke();
		}
	}
}
