/*
 * Shows an icon for the game a friend is playing, or shows a spacer instead when the friend is
 * offline or playing nothing. The sprite comes from a lookup that start builds once from two
 * parallel serialized arrays.
 */
using System.Collections.Generic;
using cardinal.src.social.data;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.social.ui
{
	public class SocialFriendIconDisplay : VersionedSubscriber<Friend> 
	{
		[SerializeField]
		private GameObject friendIcon;
		[SerializeField]
		private GameBeingPlayedSpriteLookup spriteLookup;
		[SerializeField]
		private GameObject spacerForActionIcons;

		[System.Serializable]
		private class GameBeingPlayedSpriteLookup
		{
			[SerializeField]
			private Friend.GameBeingPlayed[] gameProductIDs;
			[SerializeField]
			private Sprite[] gameSprites;

			public Dictionary<Friend.GameBeingPlayed, Sprite> gamePlayedToSprite = new Dictionary<Friend.GameBeingPlayed, Sprite>();

			public void BuildLookup()
			{
				// Entries are paired by index, so gameSprites needs at least as many entries as
				// gameProductIDs, and a repeated game value makes Add throw.
				for (int i = 0; i < gameProductIDs.Length; i++)
				{
					gamePlayedToSprite.Add(gameProductIDs[i], gameSprites[i]);
				}
			}

		}

		private Image friendIconImage;

		protected override void start()
		{
			friendIconImage = friendIcon.GetComponent<Image>();
			spriteLookup.BuildLookup();
		}

		protected override void dirtyUpdate()
		{
			if (model.CurrentPresenceStatus == Friend.FriendPresenceStatus.Offline ||
			    model.CurrentGameBeingPlayed == Friend.GameBeingPlayed.NONE)
			{
				friendIcon.SetActive(false);
				spacerForActionIcons.SetActive(true);
			}
			else
			{
				spacerForActionIcons.SetActive(false);
				friendIcon.SetActive(true);
				// A game with no entry in the lookup makes this indexer throw.
				friendIconImage.sprite = spriteLookup.gamePlayedToSprite[model.CurrentGameBeingPlayed];
			}
		}
	}
}
