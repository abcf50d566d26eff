/*
 * Destroys its object on start when quality level 0 is active.
 */
using UnityEngine;

namespace zen.src.util {
	public class RemoveOnLowEnd : MonoBehaviour {
		void Start() {
			int quality = QualitySettings.GetQualityLevel();
			
			if(quality == 0) {
				Destroy(gameObject);
			}
		}
	}
}
