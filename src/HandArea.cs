/*
 * Supplies a hand layout that is built from three serialized pile areas and a card-count
 * threshold. It switches that layout into mulligan mode while the match's mulligan is active and
 * not minimized.
 */
using UnityEngine;

using solnerex.core.data.providers;
using solnerex.core.layout;
using solnerex.core.match;

public class HandArea : LayoutArea
{

	[SerializeField] PileArea smallHand;
	[SerializeField] PileArea largeHand;
	[SerializeField] PileArea mulliganHand;
	[SerializeField] int threshhold = 5;

	protected override ILayout layout {
		get {
			return Layout;
		}
	}

	private HandLayout _Layout;
	
	public HandLayout Layout
	{
		get {
			// Built lazily on first access, so the field values it captures are the ones present
			// at that moment, and later changes to them are not passed on.
			if (_Layout == null) 
			{
				_Layout = new HandLayout (smallHand, largeHand, mulliganHand, threshhold);
			}
			return _Layout;
		}
	}

    private HydraMatchData match;

    private void Start()
	{
        DataProvider.Get(out match);
	}

	protected override void applyFieldsToLayout()
	{
        // Before Start has fetched the match data, or while the match is uninitialized, this stays
        // false.
        Layout.IsMulligan = match != null && match.Initialized && match.Mulligan.Active && !match.Mulligan.Minimized;
	}
}
