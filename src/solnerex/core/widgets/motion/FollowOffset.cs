/*
 * Keeps this object at the offset from Target it had when enabled, for each chosen axis.
 */
using UnityEngine;

namespace solnerex.core.widgets.motion{
	public class FollowOffset : MonoBehaviour {

		public Transform Target;

		public bool X = true, Y = true, Z = true;

		private Vector3 _initialOffset;

		public void OnEnable(){
			_initialOffset = transform.position - Target.position;
		}

		/// <summary>
		/// Runs after all Update calls, so Target's movement this frame is already applied.
		/// </summary>
		public void LateUpdate(){

			Vector3 targetPos = Target.position;
			Vector3 myPos = transform.position;

			// An unchecked axis keeps its current value.
			if(X)
				myPos.x = targetPos.x + _initialOffset.x;
			if(Y)
				myPos.y = targetPos.y + _initialOffset.y;
			if(Z)
				myPos.z = targetPos.z + _initialOffset.z;

			transform.position = myPos;
		}
	}
}
