/*
 * Activates or deactivates every child of this object from the player's gift and favor token
 * counts, according to the chosen token mode.
 */
using UnityEngine;
using zen.data;

namespace zen.src.zen.match.renderer
{
	public class CombinedTokenRenderer : VersionedSubscriber<PlayerData>
	{
		private enum TokenType
		{ 
			FavorOnly,
			GiftOnly,
			Combined,
		};

		[SerializeField]
		private TokenType tokenType = TokenType.FavorOnly;

		public CombinedTokenRenderer() { }

		protected override void dirtyUpdate()
		{
			// The three conditions exclude each other, so objects set to different modes never
			// show at once; when neither count is positive all stay hidden.
			switch(tokenType)
			{
				case TokenType.FavorOnly:
					foreach (Transform t in transform)
						t.gameObject.SetActive(Model.GiftTokenCount == 0 && Model.FavorTokenCount > 0);
					break;
				case TokenType.GiftOnly:
					foreach (Transform t in transform)
						t.gameObject.SetActive(Model.GiftTokenCount > 0 && Model.FavorTokenCount == 0);
					break;
				case TokenType.Combined:
					foreach (Transform t in transform)
						t.gameObject.SetActive(Model.GiftTokenCount > 0 && Model.FavorTokenCount > 0);
					break;

			}
		}
	}
}
