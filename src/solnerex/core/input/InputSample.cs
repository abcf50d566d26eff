using UnityEngine;

namespace solnerex.core.input
{
	/// <summary>
	/// Where a pointer was at a moment, and what it hit there (null when it hit nothing).
	/// </summary>
	public struct InputSample
	{
		public readonly Vector2 Position;
		public readonly float UnscaledTime;
		public readonly InputHit? Hit;

		public InputSample(Vector2 position, float unscaledTime, InputHit? hit)
		{
			this.Position = position;
			this.UnscaledTime = unscaledTime;
			this.Hit = hit;
		}

		/// <summary>
		/// True when the pointer hit the transform here.
		/// </summary>
		public bool Contains(Transform transform)
		{
			return this.Hit.HasValue && System.Array.IndexOf(this.Hit.Value.Transforms, transform) >= 0;
		}
	}
}
