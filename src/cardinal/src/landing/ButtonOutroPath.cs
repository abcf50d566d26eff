using UnityEngine;

namespace cardinal.src.landing
{
	/// <summary>
	/// Sets an outroPath on the Animator for button presses
	/// </summary>
	[RequireComponent(typeof(Animator))]
	public class ButtonOutroPath : MonoBehaviour
	{
		/// <summary>
		/// Tells the Animator which outro to play when the button is pressed.
		/// </summary>
		[SerializeField]
		int outroPath;

		Animator animator;

		void Start()
		{
			animator = GetComponent<Animator>();

			animator.SetInteger("OutroPath", outroPath);
		}
	}
}
