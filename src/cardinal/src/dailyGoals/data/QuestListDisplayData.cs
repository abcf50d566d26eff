/*
 * A list of quest compositions plus two display settings: a duration and a notification kind. One
 * constructor takes a plain list and the other a versioned list, and both share the same defaults.
 */
using System.Collections.Generic;
using cardinal.data;
using solnerex.core.data.composition;

namespace cardinal.src.dailyGoals.data {
	public class QuestListDisplayData : SimpleListComponent<DataComposition> {
		public enum NotificationType { None = 0, Modes = 1, Future = 2, Checkable = 3 }

		public readonly float DisplayDuration;
		public readonly NotificationType notificationType;

		/// <summary>
		/// By default the duration is -1 and the notification kind is Modes.
		/// </summary>
		public QuestListDisplayData(IList<DataComposition> data, float displayDuration = -1f, NotificationType notificationType = NotificationType.Modes) : base(data) {
			DisplayDuration = displayDuration;
			this.notificationType = notificationType;
		}

		public QuestListDisplayData(IVersionedList<DataComposition> data, float displayDuration = -1f, NotificationType notificationType = NotificationType.Modes) : base(data) {
			DisplayDuration = displayDuration;
			this.notificationType = notificationType;
		}
	}
}
