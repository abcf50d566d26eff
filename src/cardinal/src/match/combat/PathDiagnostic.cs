/*
 * Keeps numbered copies of path animations under this object for inspection: DrawCurve clones a
 * curve's GameObject, names it like 03_Name(combatDiagnostics) and logs it with the clone as
 * context. Ticking clear destroys all PathAnimator children and restarts the numbering; cloneIndex
 * is static, so every instance shares one count.
 */
using cardinal.src.match;
using solnerex.core.animation.paths;
using UnityEngine;

namespace cardinal.src.match.combat {
	public class PathDiagnostic : MonoBehaviour {
		private static int  cloneIndex = 0;
		public bool         EnableTesting = false;

		[SerializeField]
		private bool        clear = false;

		public void DrawCurve ( PathAnimator curve ) {
			var clone = GameObject.Instantiate ( curve.gameObject );
			clone.name = string.Format ( "{0:00}_{1}(combatDiagnostics)", cloneIndex, clone.name );
			clone.transform.parent = this.transform;
			cloneIndex++;
			Debug.Log ( "Cloned object:" + curve.name, clone.gameObject );
		}

		private void Update () {
			if ( this.clear ) {
				this.clear = false;
				var cloned = this.gameObject.GetComponentsInChildren<PathAnimator> ();
				foreach ( var curve in cloned ) {
					GameObject.Destroy ( curve.gameObject );
				}
				cloneIndex = 0;
			}
		}
	}
}
