/*
 * Turns on the sorting override for the Canvas on the same object when it starts.
 */
using UnityEngine;

namespace cardinal.src.adventure.draft
{
	public class CanvasOverride : MonoBehaviour
	{
		private void Start()
		{
			GetComponent<Canvas>().overrideSorting = true;
		}
	}
}
