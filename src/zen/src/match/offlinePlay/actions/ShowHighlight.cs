/*
 * Wraps the key in a ShowHighlightMessage and yields it as one macro action; this class overrides
 * no undo.
 */
using System;
using System.Collections.Generic;
using offlinePlay.offlineActions;

namespace zen.src.match.offlinePlay.actions
{
	public class ShowHighlight : OfflineAction
	{
		string Key;

		public ShowHighlight (String key)
		{
			Key = key;
		}

		public override IEnumerable<OfflineAction> execute ()
		{
			var showHighlightMessage = new ShowHighlightMessage(Key);
			yield return macroAction(showHighlightMessage);
		}
	}
}
