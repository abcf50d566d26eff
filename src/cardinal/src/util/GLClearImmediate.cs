/*
 * A component whose only method, Awake, does nothing.
 */
using UnityEngine;

namespace cardinal.src.util {

	public class GLClearImmediate : MonoBehaviour {

		void Awake() {
		}
	}
}
