/*
 * Shows the model entity's child count in the attached Text, but only when it lies between
 * minToShow and maxToShow inclusive; with the defaults, 5 shows "5" while 1 or 10 leave the label
 * blank. The text is only rewritten when the count changes.
 */
using UnityEngine;
using UnityEngine.UI;
using solnerex.core.match;
using System.Linq;
using zen.match.monobehaviours.renderers;

namespace zen.src.match.monobehaviours {
	[RequireComponent(typeof (Text))]
	public class DeckRenderer : VersionedSubscriber<EntityComponent> {
		[SerializeField]
		private int minToShow = 2;

		[SerializeField]
		private int maxToShow = 9;

		private Text label = null;
		private int previousCount = -1;

		private void Awake() {
			label = GetComponent<Text>();
			label.text = "";
		}

		protected override void dirtyUpdate() {
			var count = Model.Children.Count();

			if (count != previousCount) {
				if (count >= minToShow && count <= maxToShow) {
					label.text = count.ToString();
				} else {
					label.text = "";
				}
			}

			previousCount = count;

			base.update();
		}
	}
}
