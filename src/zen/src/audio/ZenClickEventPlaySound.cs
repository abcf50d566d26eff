using UnityEngine;
using solnerex.core.audio;

namespace zen.src.audio
{
	/// <summary>
	/// Sounds a clickable object plays when it is clicked and when a drag of it starts and stops.
	/// Empty names play nothing.
	/// </summary>
	public class ZenClickEventPlaySound : MonoBehaviour
	{
		[SerializeField]
		private string clickSound;

		[SerializeField]
		private string startDragSound;

		[SerializeField]
		private string stopDragSound;

		public void PlayClick()
		{
			AudioUtil.Play(clickSound, transform);
		}

		public void PlayStartDrag()
		{
			AudioUtil.Play(startDragSound, transform);
		}

		public void PlayStopDrag()
		{
			AudioUtil.Play(stopDragSound, transform);
		}
	}
}
