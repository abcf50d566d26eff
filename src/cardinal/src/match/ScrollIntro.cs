/*
 * Reports an intro effect's progress through IPlayEffects: both flags start false and become true
 * only through SetDoneBlocking and SetComplete, never going back to false.
 */
using hydra.match.effects;
using UnityEngine;

namespace cardinal.src.match
{
	public class ScrollIntro : MonoBehaviour, IPlayEffects
	{
		public bool DoneBlocking { get; private set; }
		public bool EffectsComplete { get; private set; }

		public void SetDoneBlocking()
		{
			DoneBlocking = true;
		}

		public void SetComplete()
		{
			EffectsComplete = true;
		}

		/// <summary>
		/// Explicit interface members that return this component's own gameObject and transform.
		/// </summary>
		GameObject IGameObject.gameObject
		{
			get { return gameObject; }
		}

		Transform IGameObject.transform
		{
			get { return transform; }
		}
	}
}
