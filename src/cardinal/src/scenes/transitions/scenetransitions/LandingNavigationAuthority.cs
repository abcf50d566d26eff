/*
 * Holds a one-way leaving flag: once SignalLeaving sets it, nothing here clears it.
 */
using UnityEngine;

namespace cardinal.src.scenes.transitions.scenetransitions
{
	public class LandingNavigationAuthority : MonoBehaviour
	{
		private bool leaving = false;

		public bool Leaving
		{
			get { return leaving; }
		}

		public void SignalLeaving()
		{
			leaving = true;
		}
	}
}
