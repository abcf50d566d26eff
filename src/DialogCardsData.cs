using solnerex.core.data.composition;
using solnerex.core.match;

/// <summary>
/// The cards a dialog shows, and whether they are laid out right to left.
/// </summary>
public class DialogCardsData : VersionedDataComponent {
	public readonly IVersionedList<EntityComponent> Cards;
	bool reverseLayout;
	public DialogCardsData(IVersionedList<EntityComponent> cards) { this.Cards = cards; }
	public bool ReverseLayout {
		get { return reverseLayout; }
		set { if (reverseLayout != value) { reverseLayout = value; markDirty(); } }
	}
	public override ulong Version {	get { return base.Version + Cards.Version; } }
}
