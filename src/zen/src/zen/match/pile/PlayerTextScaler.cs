/*
 * Sets this UI element's local scale from the parent's RelativeOrientation, using one configured
 * scale for each value 0 to 3.
 */
using UnityEngine;
using UnityEngine.UI;
using zen.match.data;

namespace zen.src.zen.match.pile
{
	public class PlayerTextScaler : MonoBehaviour
	{
		[SerializeField]
		private Vector3 player1Scale = Vector3.zero;
		[SerializeField]
		private Vector3 player2Scale = new Vector3(1, 1, 1);
		[SerializeField]
		private Vector3 player3Scale = new Vector3(1, 1, 1);
		[SerializeField]
		private Vector3 player4Scale = new Vector3(1, 1, 1);
		void Start()
		{
			int orientation = gameObject.GetComponentInParent<PlayerOrientationObject>().RelativeOrientation;

			Vector3 newPosition = Vector3.zero;
			switch (orientation)
			{
				case 0:
					newPosition = player1Scale;
					break;
				case 1:
					newPosition = player2Scale;
					break;
				case 2:
					newPosition = player3Scale;
					break;
				case 3:
					newPosition = player4Scale;
					break;
			}

			// Always applied: unmatched orientations get a zero scale, and with the default
			// player1Scale orientation 0 does too.
			GetComponent<RectTransform>().localScale = newPosition;
		}

	}
}
