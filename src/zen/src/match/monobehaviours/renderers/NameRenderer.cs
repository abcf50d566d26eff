/*
 * Shows the player's name in a text and picks the nameplate sprite by using the player's Color as
 * an index into nameplateColors; nothing updates until both text and nameplate are assigned.
 */
using solnerex.core;
using solnerex.core.platform.providers;
using UnityEngine;
using UnityEngine.UI;
using zen.src.zen.match;
using zen.data;

namespace zen.src.match.monobehaviours.renderers {
	public class NameRenderer : VersionedSubscriber<PlayerData> {
		[SerializeField] private Sprite[] nameplateColors;
		[SerializeField] private Image nameplate;
		[SerializeField] private Text text;

		protected override void start() {
			base.start();
		}

		protected override void dirtyUpdate() {
			if (text != null && nameplate != null) {
				text.text = Model.Name;
				nameplate.sprite = nameplateColors[(int)Model.Color];
			}
		}
	}
}
