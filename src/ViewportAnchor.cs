using UnityEngine;

/// <summary>
/// For anchoring the windows for three-way view to the actual scroll area.
/// </summary>
public class ViewportAnchor : MonoBehaviour {

	[SerializeField] private  ScrollArea scrollArea;
	[SerializeField] private bool isLeft;

	void Update() {
		// The anchor sits at half the scroll area's width from the centre, on the negative side
		// when isLeft is set. For example, a width of 800 gives x = 400 or -400.
		float x = scrollArea.Size.x / 2;
		if(isLeft) {
			x *= -1;
		}

		Vector3 target = new Vector3(x, 0, transform.localPosition.z);
		// Writing only when the position differs avoids touching the transform every frame.
		if(!transform.localPosition.Approximately(target)) {
			transform.localPosition = target;
		}
	}
}
