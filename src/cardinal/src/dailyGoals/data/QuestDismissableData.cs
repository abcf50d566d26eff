/*
 * Versioned flag saying whether a quest can be dismissed; the version advances only when the value
 * actually changes.
 */
using solnerex.core.data.composition;

namespace cardinal.src.dailyGoals.data {
	public class QuestDismissableData : VersionedDataComponent {
		private bool dismissable;

		public QuestDismissableData(bool dismissable) {
			this.dismissable = dismissable;
		}

		public bool Dismissable {
			get { return dismissable; }
			set {
				if(dismissable != value) {
					dismissable = value;
					markDirty();
				}
			}
		}
	}
}
