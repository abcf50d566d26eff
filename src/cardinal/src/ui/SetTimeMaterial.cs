/*
 * Each frame, gives the renderer's material a _time value that wraps at modulus, so 23.5 seconds
 * gives 3.5.
 */
using UnityEngine;

namespace cardinal.src.ui {
	public class SetTimeMaterial : MonoBehaviour {
		GameObject target;
		[SerializeField] int modulus = 10;

		void Awake() {
			target = this.gameObject;
		}

		void Update() {
			target.GetComponent<Renderer>().material.SetFloat("_time", Time.time % modulus);
		}
	}
}
