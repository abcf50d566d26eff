/*
 * In the editor only, polls each frame during login for a configured key release. On the first
 * match it logs the key and changes to that entry's scene. Polling ends once the account provider
 * reports initialization or a destination is chosen, so each run redirects at most once.
 */
using cardinal;
using cardinal.scenes;
using solnerex.core;
using solnerex.core.account;
using solnerex.core.commands;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace cardinal.src.cheats
{
	public class NavigationCheater : MonoBehaviour
	{
		[Serializable]
		public class NavEntry
		{
			public SceneName Scene;
			public KeyCode Key;
		}

		[SerializeField]
		private List<NavEntry> entries = new List<NavEntry>()
		{
			new NavEntry() { Scene = SceneName.Rewards, Key = KeyCode.F8, },
			new NavEntry() { Scene = SceneName.Ranked, Key = KeyCode.F7, },
		};
		
		private IEnumerator Start()
		{
			if (!Application.isEditor)
			{
				yield break;
			}
			
			var account = Finder.FindOrThrow<AccountProvider>();

			SceneName? dest = null;
			// After a match there is no yield; the loop exits on the next check because dest now
			// has a value.
			while (!account.Initialized && !dest.HasValue)
			{
				foreach (var entry in entries)
				{
					if (Input.GetKeyUp(entry.Key))
					{
						dest = entry.Scene;
						Debug.LogWarning(string.Format("Pressing {0} on the login page redirected you to {1}.", entry.Key, entry.Scene));
						break;
					}
				}

				if (dest.HasValue)
				{
					CommandUtil.Execute(new ChangeScene(dest.Value));
				}
				else
				{
					yield return null;
				}
			}
		}
	}
}
