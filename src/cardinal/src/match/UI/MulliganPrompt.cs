/*
 * Mirrors the match's selection prompt text into the Text component on the same object, and keeps
 * the label empty until the match consumer is initialized. Each frame it compares the prompt
 * version and which player is active against cached values, and rewrites the label only when
 * either one changed.
 */
using System;
using solnerex.core;
using solnerex.core.account;
using solnerex.core.ids;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.match.UI
{
	[RequireComponent(typeof(Text))]
	public class MulliganPrompt : MonoBehaviour
	{
		private Text label;

		private HydraMatchMessageConsumer match;

		/// <summary>
		/// Starts null, so the first initialized frame always refreshes the label, even when the
		/// prompt version equals the default zero.
		/// </summary>
		private bool? previousIsPlayer1Active;

		private ulong cachedPrompt;

		void Awake()
		{
			label = GameObjectUtil.GetComponentOrThrow<Text>(gameObject);
			label.text = String.Empty;
		}

		void Start()
		{
			match = Finder.FindOrThrow<HydraMatchMessageConsumer>();
		}

		void Update()
		{
			if (!match.Initialized)
			{
				label.text = String.Empty;
				return;
			}
			
			var model = match.SelectionModel;
			bool isPlayer1Active = model.ActivePlayer == model.Player1;
			
			if (cachedPrompt != model.Prompt.Version || previousIsPlayer1Active != isPlayer1Active)
			{
				cachedPrompt = model.Prompt.Version;
				previousIsPlayer1Active = isPlayer1Active;
				label.text = model.Prompt.DisplayText;
			}

		}
	}
}
