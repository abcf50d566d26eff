/*
 * Fetches the message of the day as JSON from under the version URL and pushes a dialog showing it
 * when its date is newer than the stored dismissed time.
 */
using JsonFx;
using JsonFx.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using zen.enums;
using zen.src.preferences;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.networking;
using solnerex.core.settings.playerPrefs.definitions;
using solnerex.core.settings.playerPrefs;
using solnerex.core.networking.commands;
using solnerex.core.settings.config.definitions;
using UnixTimeUtil = solnerex.core.util.UnixTimeUtil;

namespace zen.src.menus.commands
{
	public class ShowMOTD : Command
	{
		public ShowMOTD() : base() {}

		protected override IEnumerator execute ()
		{
			// The current time in milliseconds, added as a query string, makes each request URL
			// differ.
			string dateAppend = "?" + UnixTimeUtil.ToUnixTimeMilliseconds (DateTime.Now);
			string MOTD_URL = (string)Prefs.VersionURL + "motd/motd.json" + dateAppend;
			yield return CommandUtil.Execute (new HttpGetRequest (MOTD_URL).ThenMaybe ((HttpGetRequest request) => {
				var message = JSON.Deserialize<SystemMessage> (request.Response);
				// The dismissed time is kept as a string and parsed to a long so it can be
				// compared with the message's Date.
				var lastMOTDTime = long.Parse(Prefs.DismissedMOTD.Get().Get());
				if (lastMOTDTime < message.Date)
				{
					DialogRenderer.Top.Push <MOTDRenderer> ().Configure (message);
				}
			}));
		}

		public class SystemMessage
		{
			[JsonName("message")]
			public Dictionary<string, string> MessageMap;

			[JsonName("urgency")]
			public string Urgency;

			[JsonName("date")]
			public long Date;
		}
	}
}
