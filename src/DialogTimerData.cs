/*
 * Immutable data component holding the countdown length, read in seconds by the dialog timer
 * renderer.
 */
using solnerex.core.data.composition;

public class DialogTimerData : DataComponent {
	public readonly float countdownTime;
	
	public DialogTimerData(float countdownTime) {
		this.countdownTime = countdownTime;
	}
}
