using System;
using UnityEngine;

namespace zen.src.zen.match.renderer
{
	/// <summary>
	/// Temporary hack for wave to make sure they aren't in sync
	/// </summary>
	public class RandomAnimatorSpeed : MonoBehaviour
	{
		[SerializeField]
		private float min = 1f;
		[SerializeField]
		private float max = 1f;

		// Use this for initialization
		void Start()
		{
			var animator = GetComponent<Animator>();

			// With min equal to max, as by default, every wave runs at that one speed; the range
			// must be widened in the inspector to desync them.
			animator.speed = UnityEngine.Random.Range(min, max);


		}
	}
}
