/*
 * Shows the heading for the blocked-users list and rebuilds it whenever the versioned model
 * changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using cardinal.src.social.data;
using solnerex.core;
using solnerex.core.data.composition;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.social
{
	public class BlockedUserDisplay : VersionedSubscriber<BlockedUsersList>
	{
		[SerializeField]
		private Text label;

		protected override void dirtyUpdate ()
		{
			// The localized title is a format string, and its first placeholder receives the
			// number of entries in the blocked list.
			label.text = string.Format (L.LT ("social.blockedlist.title"), model.List.Count);
		}
	}
}
