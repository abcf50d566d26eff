using UnityEngine;

namespace cardinal.src.match.selection
{
	/// <summary>
	/// A place in the scene where the overflow prompt hangs for a pile (OverflowUI.RegisterAnchor).
	/// </summary>
	public class OverflowAnchor : MonoBehaviour
	{
	}
}
