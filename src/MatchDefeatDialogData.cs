/*
 * Dialog data holding a localized defeat reason and an optional tip, exposing their display text.
 */
using solnerex.core.data.composition;
using solnerex.core.localization;

public class MatchDefeatDialogData : VersionedDataComponent
{
  private readonly LocalizedString reason;
  private readonly LocalizedString tip;

  public MatchDefeatDialogData ( LocalizedString reason )
    : this( reason, null )
  {

  }

  public MatchDefeatDialogData ( LocalizedString reason, LocalizedString tip )
  {
    this.reason = reason;
    this.tip = tip;
  }

  public string Reason
  {
    get { return reason.DisplayText; }
  }

  public string Tip
  {
    get { return tip == null ? null : tip.DisplayText; }
  }

  public override ulong Version
  {
    // Adds the base, reason and tip versions, so a change in either string changes this value; a
    // null tip counts as zero.
    get { return base.Version + reason.Version + (tip == null ? 0 : tip.Version); }
  }
}
