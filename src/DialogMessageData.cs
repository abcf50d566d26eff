/*
 * Holds a dialog's localized message text and a bold flag. A null text becomes an empty
 * LocalizedString, so Version can always add the text's version to its own.
 */
using solnerex.core.data;
using solnerex.core.data.composition;
using solnerex.core.localization;

public class DialogMessageData : VersionedDataComponent {
	public virtual LocalizedString Text { get; private set; }
	public readonly bool BoldMessage;
	public DialogMessageData(LocalizedString text) : this(text, false) { }
	public DialogMessageData(LocalizedString text, bool boldMessage) { this.Text = text ?? new LocalizedString(); this.BoldMessage = boldMessage; }
	public override ulong Version { get { return base.Version + Text.Version; } }
}
