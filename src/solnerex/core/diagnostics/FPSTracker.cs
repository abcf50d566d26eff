/*
 * Measures frames per second over windows of at least one second, and keeps the lowest and highest
 * window rates seen since the last Reset.
 */
using System;
using UnityEngine;

namespace solnerex.core.diagnostics
{
	public sealed class FPSTracker : MonoBehaviour
	{
		private float elapsed;
		private int frameCount;

		public int CurrentFps { get; private set; }
		public int MinFps { get; private set; }
		public int MaxFps { get; private set; }

		private void OnEnable()
		{
			this.Reset();
		}

		public void Reset()
		{
			this.elapsed = 0;
			this.frameCount = 0;

			// Seeds all three values from the single last frame, so until the first window closes
			// they reflect only that frame.
			this.CurrentFps = (int)Math.Round( 1 / Time.deltaTime );
			this.MinFps = this.CurrentFps;
			this.MaxFps = this.CurrentFps;
		}

		private void Update()
		{
			this.frameCount++;
			this.elapsed += Time.deltaTime;

			if( this.elapsed >= 1 )
			{
				// Example: 58 frames over 1.02 s gives 56.86, which rounds to 57.
				this.CurrentFps = (int)Math.Round( this.frameCount / this.elapsed );
				this.elapsed = 0;
				this.frameCount = 0;

				if( this.CurrentFps < this.MinFps )
				{
					this.MinFps = this.CurrentFps;
				}
				if( this.CurrentFps > this.MaxFps )
				{
					this.MaxFps = this.CurrentFps;
				}
			}
		}
	}
}
