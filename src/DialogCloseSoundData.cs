/*
 * Immutable data component holding the sound name used when a dialog closes.
 */
using solnerex.core.data;
using solnerex.core.data.composition;

public class DialogCloseSoundData : DataComponent {
	public readonly string Sound;
	public DialogCloseSoundData(string sound) { this.Sound = sound; }
}
