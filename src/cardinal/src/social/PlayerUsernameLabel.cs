/*
 * Shows the player's account name. The Text is blanked in Awake, then Start checks once per frame
 * until the account provider is initialized and writes the name from the account's NameLookup.
 */
using UnityEngine;
using UnityEngine.UI;
using solnerex.core;
using solnerex.core.account;
using System.Collections;
using solnerex.core.commands;
using solnerex.core.data.composition;

namespace cardinal.src.social
{
	[RequireComponent(typeof(Text))]
	public class PlayerUsernameLabel : MonoBehaviour
	{
		private Text label;

		private void Awake()
		{
			GameObjectUtil.GetComponentOrThrow(this, out label);
			label.text = string.Empty;
		}

		private IEnumerator Start()
		{
			var accountProvider = Finder.FindOrThrow<AccountProvider>();

			while (!accountProvider.Initialized)
			{
				yield return null;
			}

			label.text = accountProvider.Account.GetOne<NameLookup>().Name;
		}
	}
}
