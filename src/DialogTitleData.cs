/*
 * Holds a dialog's localized title, replacing null with an empty LocalizedString so that Version
 * can add the title's version.
 */
using solnerex.core.data;
using solnerex.core.data.composition;
using solnerex.core.localization;

public class DialogTitleData : VersionedDataComponent {
	public readonly LocalizedString Text;
	public DialogTitleData(LocalizedString text) { this.Text = text ?? new LocalizedString(); }
	public override ulong Version {	get { return base.Version + Text.Version; } }
}
