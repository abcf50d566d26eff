using solnerex.core.animation;
using UnityEngine;
using UnityEngine.UI;

namespace solnerex.core.widgets.slider{
	/// <summary>
	/// Drives an animator parameter with the value within a slider.
	/// </summary>
	[RequireComponent(typeof(Animator))]
	internal class AnimateSliderValue : MonoBehaviour{

		/// <summary>
		/// Name of the parameter animation to be manipulated within a controller.
		/// </summary>
		[SerializeField] private string propertyName = "SliderValue";

		/// <summary>
		/// The slider that is used to interact with the animator.
		/// </summary>
		[SerializeField] private Slider slider;

		/// <summary>
		/// Hashing for the value name!
		/// </summary>
		private int propertyHash;

		/// <summary>
		/// The animator that will have the parameter controlled by slider.
		/// </summary>
		private Animator animator;

		/// <summary>
		/// If the slider or the named parameter is missing, the component disables itself before
		/// its first Update, so Update never runs against them.
		/// </summary>
		private void Awake(){
			animator = GetComponent<Animator>();
			// The hash is computed once; changing propertyName later has no effect.
			propertyHash = Animator.StringToHash(propertyName);

			var parameter = animator.GetProperty(propertyHash);

			if (this.slider == null){
				Debug.LogError("No slider provided to AnimateSliderValue", gameObject);

				enabled = false;
			}
			else if (parameter == null){
				Debug.LogError(string.Format("Animator had no parameter named '{0}'", propertyName), gameObject);

				enabled = false;
			}
		}

		private void Update(){
			var parameter = animator.GetProperty(propertyHash);

			// Int parameters get the rounded slider value, e.g. 2.7 becomes 3 and 2.5 becomes 2
			// (Mathf.RoundToInt rounds halves to even). Every other parameter type is written as a
			// float.
			if (parameter.type == AnimatorControllerParameterType.Int){
				animator.SetInteger(propertyHash, Mathf.RoundToInt(slider.value));
			}
			else{
				animator.SetFloat(propertyHash, slider.value);
			}
		}
	}
}
