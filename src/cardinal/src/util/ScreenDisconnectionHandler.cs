using System.Collections;

using UnityEngine;

namespace cardinal.src.util
{
	/// <summary>
	/// Sits on a screen's object; the routines the screen runs through it stop where they stand when
	/// the session disconnects.
	/// </summary>
	public class ScreenDisconnectionHandler : MonoBehaviour
	{
		public IEnumerator InterruptOnDisconnect(IEnumerator routine)
		{
			return routine.InterruptOnDisconnect();
		}
	}
}
