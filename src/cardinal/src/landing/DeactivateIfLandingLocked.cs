/*
 * Keeps the listed objects hidden from Awake on. In Start, it shows them only when the account's
 * LandingSceneLocked flag is false.
 */
using System.Collections.Generic;
using UnityEngine;
using cardinal.src.account;
using cardinal.src.adventure;
using solnerex.core;
using solnerex.core.account;

namespace cardinal.src.landing
{
	public class DeactivateIfLandingLocked : MonoBehaviour
	{
		[SerializeField]
		List<GameObject> children = new List<GameObject>();

		/// <summary>
		/// Hiding them here keeps them off until Start reads the account's feature locks.
		/// </summary>
		void Awake()
		{
			foreach(var child in children)
			{
				child.SetActive(false);
			}
		}

		void Start()
		{
			bool locked = !Finder.FindOrThrow<AccountProvider>().Account.GetOne<FeatureLocks>().LandingSceneLocked;
			foreach(var child in children)
			{
				child.SetActive(locked);
			}
		}
	}
}
