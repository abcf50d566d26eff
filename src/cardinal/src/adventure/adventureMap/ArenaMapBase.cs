/*
 * Abstract Unity base for arena maps, declaring map refresh for a changed node, a coroutine
 * rank-up animation, a play-click handler, the player node and all nodes.
 */
using System.Collections;
using cardinal.adventure;
using UnityEngine;

namespace cardinal.src.adventure.adventureMap {
	public abstract class ArenaMapBase : MonoBehaviour {
		public abstract ArenaNodeBase UpdateMap(AdventureMapModel mapModel, int changedNodeIndex);
		public abstract IEnumerator AnimateRankUp();

		public ArenaNodeBase player;

		protected abstract void handlePlayClick();

		public abstract ArenaNodeBase[] AllNodes { get; }
	}
}
