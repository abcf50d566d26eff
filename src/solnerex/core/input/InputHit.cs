using UnityEngine;

namespace solnerex.core.input
{
	/// <summary>
	/// What an input sample hit: the nearest object under it, then each of its parents up to the
	/// root.
	/// </summary>
	public struct InputHit
	{
		public readonly Transform[] Transforms;

		public InputHit(Transform[] transforms)
		{
			this.Transforms = transforms;
		}
	}
}
