/*
 * Holds the animation progress flags for one adventure map node, which other code reads and
 * resets. Entrance, exit and rank-up flags are set by the methods that mark each step finished.
 * AwaitNodeChanges gives a coroutine that holds until NodeDisplayUpdated is called.
 */
using cardinal.src.adventure.commands;
using UnityEngine;

namespace cardinal.src.adventure.commands
{
	public class AdventureNodeAnimationState : MonoBehaviour
	{
		[SerializeField]
		private bool IsBossNode;
		[SerializeField]
		private Collider nodeCollider;
		private bool _exitFinished;
		private bool _entranceFinished;
		private bool awaitingNodeChanges;

		public bool ExitFinished
		{
			get
			{
				return _exitFinished;
			}
			set
			{
				_exitFinished = value;
			}
		}

		/// <summary>
		/// Marks the exit animation as done so that ExitFinished reads true.
		/// </summary>
		private void AnimationExitFinished()
		{
			_exitFinished = true;
		}

		public bool EntranceFinished
		{
			get
			{
				return _entranceFinished;
			}
			set
			{
				_entranceFinished = value;
			}
		}

		/// <summary>
		/// Finishing the entrance re-enables clicks on normal nodes only; a boss node's collider is
		/// left as it is.
		/// </summary>
		public void AnimationEntranceFinished()
		{
			_entranceFinished = true;
			if (!IsBossNode && nodeCollider != null)
			{
				nodeCollider.enabled = true;
			}
		}

		/// <summary>
		/// A timeout takes the same path as a finished entrance, so the node still becomes
		/// clickable.
		/// </summary>
		public void SignalEntranceTimeout()
		{
			AnimationEntranceFinished();
		}

		/// <summary>
		/// Starts the rank-up sequence: animating is set and the transformed flag is reset until
		/// the token transformation step runs.
		/// </summary>
		public void AnimateRankUp()
		{
			AnimatingRankUp = true;
			RankUpTransformed = false;
		}

		public bool AnimatingRankUp { get; private set; }

		public bool RankUpTransformed { get; private set; }

		/// <summary>
		/// Yields each frame until NodeDisplayUpdated clears the flag.
		/// </summary>
		public System.Collections.IEnumerator AwaitNodeChanges()
		{
			awaitingNodeChanges = true;
			while (awaitingNodeChanges)
			{
				yield return null;
			}
		}

		public void NodeDisplayUpdated()
		{
			awaitingNodeChanges = false;
		}

		private void AnimateRankTokenTransformation()
		{
			RankUpTransformed = true;
		}

		/// <summary>
		/// Ends the rank-up; AnimatingRankUp stays true from AnimateRankUp until this runs.
		/// </summary>
		private void AnimateRankTokenTransformFinished()
		{
			AnimatingRankUp = false;
		}

		public bool ShowingMatchExtras { get; private set; }

		public void MatchExtrasShown()
		{
			ShowingMatchExtras = true;
		}
	}
}
