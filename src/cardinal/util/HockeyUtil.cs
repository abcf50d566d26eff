/*
 * Fills in the crash-reporting provider's contact and user ID from the current account. It does
 * nothing unless both providers are found and the account provider is initialized.
 */
using UnityEngine;
using solnerex.core.ui.prompt;
using cardinal.util;
using solnerex.core.data.composition;
using solnerex.core.video;
using solnerex.core.hockeyapp;
using solnerex.core.platform;
using solnerex.core.localization;
using solnerex.core.ids;
using cardinal.src.account;
using cardinal.account;
using solnerex.core;
using solnerex.core.device;
using solnerex.core.account;

namespace cardinal.util
{
    public static class HockeyUtil
	{
        public static void SetUserInfo()
        {
			HockeyAppProvider provider;
			AccountProvider accountProvider;
			if (Finder.TryFind(out provider) && Finder.TryFind(out accountProvider) && accountProvider.Initialized)
			{
				// Guest accounts are reported by device identifier rather than by username.
				if (accountProvider.Account.GetOne<AccountGuestData>().IsGuest)
				{
					provider.Contact = "Guest " + DeviceUniqueIdentifier.ID;
				}
				else
				{
					provider.Contact = accountProvider.Account.Username;
				}
				// If this conversion gives null, the literal NULL is written in place of the
				// second ID.
				var beamId = (BEAMID)accountProvider.Account;
				var beamString = beamId != null ? beamId.ToString() : "NULL";
				provider.UserID = string.Format("solnerexId {0} taldenoId {1}", accountProvider.Account.AccountID, beamString);
			}
        }
	}
}
