/*
 * Destroys its GameObject delayTime seconds after it is first enabled.
 */
using UnityEngine;

using System.Collections;

using solnerex.core;

namespace cardinal.match.animations
{
	public class DestroyAfterDelay: MonoBehaviour
	{
		Coroutine destroyRoutine;

		[SerializeField]
		float delayTime = 3;

		public float Delay { get { return delayTime; } }

        void OnEnable()
        { if (destroyRoutine == null){ destroyRoutine = StartCoroutine(timedDestroy()); } }

		IEnumerator timedDestroy()
		{
			yield return new WaitForSeconds(delayTime);
			GameObject.Destroy(gameObject);
		}
	}
}
