/*
 * Toggles two object lists from the player's score: a negative Current counts as resigned,
 * activating showWhenResigned and deactivating hideWhenResigned, while zero or above does the
 * reverse.
 */
using UnityEngine;
using UnityEngine.UI;
using zen.data;
using solnerex.core.data.composition;
using solnerex.core.util;

namespace zen.match.renderer
{
    public class ResignedRenderer : VersionedSubscriber<PlayerScore>
    {
		[SerializeField]
		GameObject[] showWhenResigned = new GameObject[] { };

		[SerializeField]
		GameObject[] hideWhenResigned = new GameObject[] { };

		public ResignedRenderer() { }

		protected override void dirtyUpdate()
		{
			foreach(GameObject show in showWhenResigned)
			{
				show.SetActive(Model.Current < 0);
			}

			foreach (GameObject hide in hideWhenResigned)
			{
				hide.SetActive(Model.Current >= 0);
			}
		}

	}
}
