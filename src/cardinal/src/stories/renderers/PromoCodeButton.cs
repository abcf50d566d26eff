/*
 * Shows a button only while the promo code provider has a code for codeType, and opens the promo
 * code dialog when clicked. Update polls the provider's Version, and busy blocks repeat clicks
 * while the dialog command runs.
 */
using System;
using System.Collections;
using cardinal.src.crossMarketing;
using cardinal.src.crossMarketing.commands;
using solnerex.core;
using solnerex.core.commands;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.stories.renderers
{
	public class PromoCodeButton : MonoBehaviour
	{
		[SerializeField]
		private GameObject buttonRoot;
		[SerializeField]
		private Button button;
		[SerializeField]
		private string codeType = "DoomWolf";

		private PromoCodesProvider codes;
		private ulong cached;
		/// <summary>
		/// This starts null, so the first evaluation always applies visibility.
		/// </summary>
		private bool? previousShow;
		private string code;
		private bool busy;

		void Awake()
		{
			button.interactable = false;
			buttonRoot.SetActive(false);

			button.onClick.AddListener(handleClick);
		}

		void Start()
		{
			Finder.FindOrThrow(out codes);

			updateButton();
		}

		void Update()
		{
			// Because cached starts at 0, nothing is evaluated until Version differs from 0.
			if(cached != codes.Version)
			{
				cached = codes.Version;

				if(!codes.Initialized || string.IsNullOrEmpty(codeType))
					code = null;
				else
					code = codes.GetCode(codeType);

				var showButton = !string.IsNullOrEmpty(code);
				if(previousShow != showButton || !previousShow.HasValue)
				{
					previousShow = showButton;
					buttonRoot.SetActive(showButton);
				}
			}
		}

		void updateButton()
		{
			button.interactable = !busy;
		}

		void handleClick()
		{
			if(!busy)
				StartCoroutine(openDialog());
		}

		IEnumerator openDialog()
		{
			busy = true;
			updateButton();

			// busy stays set until the coroutine resumes after this command.
			yield return new ShowPromoCode(codeType);

			busy = false;
			updateButton();
		}
	}
}
