/*
 * Shows the model's NumberOfGuardians attribute as pips, reading a missing attribute as zero. Pip
 * i is active while i+1 is at most the count, and only the background at index count-1 is active,
 * so 3 guardians shows pips 0 to 2 with background 2. When the entity has an owning player, every
 * pip takes the sprite indexed by that player's Color.
 */
using solnerex.core;
using solnerex.core.match;
using UnityEngine;
using UnityEngine.UI;
using zen.src.zen.match;
using zen.data;
using zen.attributes;

namespace zen.src.match.monobehaviours.renderers {
	public class NumberOfGuardiansRenderer : VersionedSubscriber<EntityComponent> {
		private MatchData matchData;

		[SerializeField]
		private Sprite[] guardianPipSprites = null;

		[SerializeField]
		private Image[] guardianPips = null;

		[SerializeField]
		private GameObject[] guardianBackgrounds = null;

		protected override void start() {
			base.start();
			matchData = Finder.FindOrThrow<LotusMatchData>();
		}

		protected override void dirtyUpdate() {
			var guardian = Model.GetAttribute<int?>(LotusAttributes.NumberOfGuardians).Value ?? 0;

			if (Model.OwningPlayerID != null) {
				var player = (int)matchData.Entities.PlayersByAccountID[Model.OwningPlayerID].GetOne<PlayerData>().Color;

				for (int i=0; i < guardianPips.Length; i++) {
					guardianPips[i].sprite = guardianPipSprites[player];	
				}
			}

			// guardianBackgrounds is indexed in step with guardianPips, so it needs at least as
			// many entries.
			for(int i = 0; i < guardianPips.Length; i++) {
				guardianPips[i].gameObject.SetActive(i + 1 <= guardian);
				guardianBackgrounds[i].SetActive(i + 1 == guardian);
			}
		}
	}
}
