/*
 * Turns a UI text to face its player once at start, reading the relative orientation from the
 * nearest PlayerOrientationObject among its parents and mapping 0 to 3 onto the four configured
 * Euler rotations.
 */
using UnityEngine;
using zen.match.data;

namespace zen.src.zen.match.pile
{
	public class PlayerTextRotator : MonoBehaviour
	{
		[SerializeField]
		private Vector3 player1Rotation = Vector3.zero;
		[SerializeField]
		private Vector3 player2Rotation = Vector3.zero;
		[SerializeField]
		private Vector3 player3Rotation = new Vector3(0, 0, 270);
		[SerializeField]
		private Vector3 player4Rotation = new Vector3(0, 0, 180);
		
		void Start()
		{
			PlayerOrientationObject poo = gameObject.GetComponentInParent<PlayerOrientationObject>();
			int po = poo.RelativeOrientation;
			Vector3 rot = Vector3.zero;
			// Orientations outside 0 to 3 leave the zero rotation.
			switch(po)
			{
				case 0:
					rot = player1Rotation;
					break;
				case 1:
					rot = player2Rotation;
					break;
				case 2:
					rot = player3Rotation;
					break;
				case 3:
					rot = player4Rotation;
					break;
			}
			GetComponent<RectTransform>().localEulerAngles = rot;
		}
	}
}
