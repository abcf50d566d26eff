/*
 * Builds a map from each account to its seat orientation out of a serialized game state. It also
 * orders accounts so the local one comes first and the rest follow in orientation order, wrapping
 * past the highest.
 */
using System;
using System.Collections.Generic;

using solnerex.core.account;
using solnerex.core.match.messages;

using zen.attributes;


using System.Linq;

public static class MatchUtil {
	public static Dictionary<AccountID, int> GetOrientationMap(SerializedGameState state) {
		var accountToOrientationMap = new Dictionary<AccountID, int>();

		foreach(var arenaPlayer in state.Entities.Children) {
			if(state.PlayerAccounts.Contains(arenaPlayer.OwningPlayerID)) {
				accountToOrientationMap[arenaPlayer.OwningPlayerID] = arenaPlayer.Attributes.GetAttribute<int?>(ZenAttributes.Orientation).Value.Value;
			}
		}

		return accountToOrientationMap;
	}

	public static AccountID[] SortPlayerIDs(Dictionary<AccountID, int> accountOrientations, AccountID self) {
		if(self == null)
			throw new ArgumentNullException();

		if(accountOrientations.Any(id => id.Key == null))
			throw new ArgumentNullException("Null Player AccountID");

		if(accountOrientations.Keys.Distinct().Count() < accountOrientations.Count)
			throw new ArgumentException("Duplicate Player IDs");

		int accountOrientation = accountOrientations[self];
		// Orientations below self's are raised by 4 inside the caller's dictionary, so the
		// ascending sort wraps around: self at 2 with others at 0, 1 and 3 sorts as 2, 3, 0 (now
		// 4), 1 (now 5).
		foreach(var pair in accountOrientations.ToList()) {
			if(pair.Value < accountOrientations[self])
				accountOrientations[pair.Key] = accountOrientations[pair.Key] + 4;
		}

		var sortedAccounts = accountOrientations.ToList().OrderBy(a => a.Value).Select(a => a.Key).ToArray();
		return sortedAccounts;
	}
}
