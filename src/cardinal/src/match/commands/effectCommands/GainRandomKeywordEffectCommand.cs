/*
 * Shows floating text over a card naming the keyword it gained. When Show is set, execute creates
 * a MatchEffectsArea from the "keywordGainedText" config on the target card. It plays that area
 * with configureText as its per-instance callback and yields each frame until the area reports
 * Completed. Cleanup is then handed to two DestroyEffectOnComplete commands, one for the area and
 * one for the follow effect captured in the callback.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using cardinal.src.match.messages.effects;
using cardinal.attributes;
using cardinal.src.match.effects;

using solnerex.core;
using solnerex.core.commands;
using solnerex.core.data.composition;
using solnerex.core.match;
using solnerex.core.match.commands;

using hydra;
using hydra.match.effects;

namespace cardinal.src.match.commands.effectCommands
{
	public class GainRandomKeywordEffectCommand : SequenceEffect<GainRandomKeywordEffect>
	{
		private UIFollowEffect followEffect;

		/// <summary>
		/// These localization key patterns are tried in order, so a keyword key wins over a subtype
		/// key with the same name.
		/// </summary>
		private readonly List<string> formatLst = new List<string>()
		{
			"enum.hydra.enums.Keywords.{0}",
			"enum.hydra.enums.Subtypes.{0}"
		};

		/// <summary>
		/// Setting Show to false makes execute finish at once with no visuals.
		/// </summary>
		public bool Show = true;

		[MessageCommandConstructor]
		public GainRandomKeywordEffectCommand(GainRandomKeywordEffect effect) : base(effect) { }

		public string Keyword
		{
			get { return Effect.Keyword; }
		}

		protected override IEnumerator execute()
		{
			if (Show)
			{
				HydraMatchData match = HydraMatchData.Find();
				EntityComponent card = match.Entities.All[Effect.Target];

				MatchEffectConfig configPrefab = MatchEffects.GetConfig("keywordGainedText");
				MatchEffectsArea effect = new GameObject("KeywordText").AddComponent<MatchEffectsArea>();
				effect.Init(configPrefab, card.Composition);
				effect.Play(configureText);

				while (!effect.Completed)
				{
					yield return null;
				}

				CommandExecutor executor = Finder.FindOrThrow<CommandExecutor>();
				executor.Execute(new DestroyEffectOnComplete(effect));
				// followEffect is the instance stored by configureText, so the callback must have
				// run before this point.
				executor.Execute(new DestroyEffectOnComplete(followEffect));
			}
		}

		private void configureText(DataComposition card, GameObject instance)
		{
			followEffect = instance.GetComponent<UIFollowEffect>();
			followEffect.Init(card);

			string localizedText = null;
			// The loop stops at the first pattern that localizes. For a keyword such as X, it
			// tries "enum.hydra.enums.Keywords.X" first and "enum.hydra.enums.Subtypes.X" second.
			foreach (string format in formatLst)
			{
				string toLocalize = string.Format(format, Effect.Keyword);
				if (L.TryLocalize(toLocalize, out localizedText))
				{
					break;
				}
			}

			followEffect.Text = localizedText;
		}
	}
}
