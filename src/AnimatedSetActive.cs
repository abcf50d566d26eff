/*
 * Each Awake and Update, in the editor too, sets the assigned child's active state to match the
 * serialized show flag.
 */
using UnityEngine;

[ExecuteInEditMode]
public class AnimatedSetActive : MonoBehaviour {
	#region Members
	[SerializeField] GameObject child = null;
	[SerializeField] bool show = false;
	#endregion

	void Awake() {
		updateChild();
	}

	void Update() {
		updateChild();
	}

	void updateChild() {
		if (child != null) {
			child.SetActive(show);
		}
	}
}
