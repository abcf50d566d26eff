/*
 * Drives one Animator from the hover state of the registered play-mode tiles. Buttons register,
 * then report hovers and clicks, and each report recomputes the Over bool and TileNumber integer
 * from the whole dictionary.
 */
using UnityEngine;

namespace cardinal
{

	[RequireComponent(typeof(Animator))]
	public class PlayModeButtonHoverControl : MonoBehaviour
	{
		public enum PlayModeButtonTiles
		{
			Campaign,
			BattleSolo,
			BattleMulti,
			ArenaSolo,
			ArenaMulti
		}
		
		private Animator animator;

		private System.Collections.Generic.Dictionary<PlayModeButtonTiles, bool> tiles = new System.Collections.Generic.Dictionary<PlayModeButtonTiles, bool>();

		void Start()
		{
			this.animator = this.gameObject.GetComponent<Animator>();
			this.updateAnimator();
		}

		public void Register(PlayModeButtonTiles tile)
		{
			this.tiles.Add(tile, false);
		}


		public void ButtonHovered(PlayModeButtonTiles tile, bool hovering)
		{
			this.tiles[tile] = hovering;
			this.updateAnimator();
		}

		public void ButtonClicked(PlayModeButtonTiles tile)
		{
			this.updateAnimator();
			animator.SetInteger ("TileNumber", (int)tile);
			animator.SetTrigger ("Selected");
		}

		private void updateAnimator()
		{
			// With no tile hovered, the Animator gets Over false and TileNumber -1. If several
			// tiles are flagged, the last one the dictionary enumerates wins.
			int tilenumber = -1;
			bool over = false;
			foreach (PlayModeButtonTiles pmbt in this.tiles.Keys)
			{
				if (this.tiles[pmbt])
				{
					tilenumber = (int)pmbt;
					over = true;
				}
			}

			animator.SetBool ("Over", over);
			animator.SetInteger ("TileNumber", tilenumber);
		}
	}
}
