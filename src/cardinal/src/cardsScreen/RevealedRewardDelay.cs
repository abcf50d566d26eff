/*
 * Holds an inspector-tunable VFX delay, 0.75 by default, exposed as a read-only property.
 */
using UnityEngine;

namespace cardinal.src.cardsScreen {
	class RevealedRewardDelay : MonoBehaviour {
		[SerializeField]
		float vfxDelay = 0.75f;

		public float VfxDelay { get { return vfxDelay; } }
	}
}
