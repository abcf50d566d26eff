/*
 * Shows the time left on a CountdownTimerData model in a Text, picking one of three localized
 * label and format pairs by the time remaining. It fires onTimeExpired once when the time reaches
 * zero. The check runs every frame and on each model change, but the text is rebuilt only when the
 * seconds component changes.
 */
namespace cardinal.src.ui {

	using cardinal.src.data;

	using UnityEngine;
	using UnityEngine.Events;
	using UnityEngine.UI;

	using System;

	[RequireComponent(typeof(Text))]
	public class CountdownTimerRenderer
		: Subscriber<CountdownTimerData>
	{
		#region fields
			[SerializeField]
			private string longLabel = "{0}";
			[SerializeField]
			private string longFormatLoc = "d";
			/// <summary>
			/// Stored in milliseconds; the default is one day.
			/// </summary>
			[SerializeField][TimeSpan]
			private int longFormatThreshold = (int)(new TimeSpan(1, 0, 0, 0).TotalMilliseconds);

			[SerializeField]
			private string mediumLabel = "{0}";
			[SerializeField]
			private string mediumFormatLoc = "h";
			/// <summary>
			/// Stored in milliseconds; the default is six hours.
			/// </summary>
			[SerializeField][TimeSpan]
			private int mediumFormatThreshold = (int)(new TimeSpan(6, 0, 0).TotalMilliseconds);

			[SerializeField]
			private string shortLabel = "{0}";
			[SerializeField]
			private string shortFormatLoc = "hh:mm:ss";

			[SerializeField]
			private UnityEvent onTimeExpired;
			private bool onTimeExpiredFired;
		#endregion

		#region private properties
			/// <summary>
			/// -1 never matches a non-negative Seconds value, so the first call with time left
			/// always writes the text.
			/// </summary>
			private int oldSeconds = -1;
			private Text textField;
		#endregion
		

		protected override void start() {
			base.start();
			this.textField = GetComponent<Text>();
		}

		protected override void update() {
			base.update();
			setTimeLabel();
		}

		protected override void modelChanged() {
			base.modelChanged();

			setTimeLabel();
		}

		private void setTimeLabel() {
			if (this.Model == null)
				return;

			var remaining = this.Model.TimeRemaining;
			// Only an exact zero counts as expired.
			if (remaining.Equals(TimeSpan.Zero)) {
				timeExpired();
				return;
			}

			// Compares the 0–59 seconds component, not total seconds, which is enough to skip
			// redrawing within the same second.
			if (remaining.Seconds == this.oldSeconds)
				return;
			else
				this.oldSeconds = remaining.Seconds;

			var label = string.Empty;
			var format = string.Empty;
			// With the defaults, 30 hours uses the long pair, 10 hours the medium pair and 2 hours
			// the short pair. Both label and format are passed through L.LT.
			if (remaining.TotalMilliseconds > this.longFormatThreshold) {
				format = this.longFormatLoc;
				label = this.longLabel;
			} else if (remaining.TotalMilliseconds > this.mediumFormatThreshold) {
				format = this.mediumFormatLoc;
				label = this.mediumLabel;
			} else {
				format = this.shortFormatLoc;
				label = this.shortLabel;
			}
			this.textField.text = string.Format(L.LT(label), remaining.ToString(L.LT(format)));
		}

		private void timeExpired() {
			// The flag is never cleared, so the event fires at most once per component.
			if (!onTimeExpiredFired) {
				this.onTimeExpired.Invoke();
				textField.text = string.Empty;
				onTimeExpiredFired = true;
			}
		}
	}

}
