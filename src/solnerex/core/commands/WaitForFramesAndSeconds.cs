using System.Collections;
using UnityEngine;

namespace solnerex.core.commands
{
	/// <summary>
	/// Waits the given number of frames, then the given number of seconds.
	/// </summary>
	public class WaitForFramesAndSeconds : Command
	{
		private readonly int frames;
		private readonly float seconds;

		public WaitForFramesAndSeconds(int frames, float seconds = 0f)
		{
			this.frames = frames;
			this.seconds = seconds;
		}

		protected override IEnumerator execute()
		{
			for (int i = 0; i < frames; i++)
			{
				yield return null;
			}
			float end = Time.time + seconds;
			while (Time.time < end)
			{
				yield return null;
			}
		}
	}
}
