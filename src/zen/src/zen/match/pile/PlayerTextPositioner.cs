/*
 * Moves this UI text to one of three configured anchored positions based on the parent's
 * RelativeOrientation, for values 1 to 3.
 */
using UnityEngine;
using UnityEngine.UI;
using zen.match.data;

namespace zen.src.zen.match.pile
{
	public class PlayerTextPositioner : MonoBehaviour
	{
		[SerializeField]
		private Vector3 player2Position = Vector3.zero;
		[SerializeField]
		private Vector3 player3Position = Vector3.zero;
		[SerializeField]
		private Vector3 player4Position = Vector3.zero;

		void Start()
		{
			int orientation = gameObject.GetComponentInParent<PlayerOrientationObject>().RelativeOrientation;

			Vector3 newPosition = Vector3.zero;
			switch(orientation)
			{
				case 1:
					newPosition = player2Position;
					break;
				case 2:
					newPosition = player3Position;
					break;
				case 3:
					newPosition = player4Position;
					break;
			}

			// A zero vector means no change, so orientation 0, unmatched values, or a position set
			// to zero keep the existing placement.
			if (!newPosition.Equals(Vector3.zero))
				GetComponent<RectTransform>().anchoredPosition3D = newPosition;
		}

	}
}
