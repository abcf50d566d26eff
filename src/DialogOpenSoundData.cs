/*
 * Immutable data component holding the sound name used when a dialog opens.
 */
using solnerex.core.data;
using solnerex.core.data.composition;

public class DialogOpenSoundData : DataComponent {
    public readonly string Sound;
    public DialogOpenSoundData(string sound) { this.Sound = sound; }
}
