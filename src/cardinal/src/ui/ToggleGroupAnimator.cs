/*
 * Mirrors whether any toggle in the same object's ToggleGroup is on into one animator bool,
 * polling the group each frame and caching the last value written.
 */
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.ui {
	[RequireComponent(typeof(ToggleGroup))]
	public class ToggleGroupAnimator : MonoBehaviour
	{
		[SerializeField] Animator animator;
		
		[SerializeField] string anyToggleOnParam;
		private int toggleOnParamHash;

		private ToggleGroup group;
		
		/// <summary>
		/// Starts false, so while no toggle is on the animator bool is never written and keeps its
		/// own default.
		/// </summary>
		private bool _togglesOn = false;
		
		public ToggleGroupAnimator() {
		}
		
		private void Start() {
			this.toggleOnParamHash = Animator.StringToHash(this.anyToggleOnParam);
			this.group = GetComponent<ToggleGroup>();
		}
		
		/// <summary>
		/// Polled each frame; the setter only touches the animator when the any-on state flips.
		/// </summary>
		private void Update() {
			togglesOn = this.group.AnyTogglesOn();
		}
		
		private bool togglesOn {
			set {
				if(_togglesOn != value) {
					_togglesOn = value;
					this.animator.SetBool(this.toggleOnParamHash, this._togglesOn);
				}
			}
		}
	}
}
