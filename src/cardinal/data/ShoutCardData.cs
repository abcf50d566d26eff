/*
 * Exposes a card's shout state: whether its subtypes include Shout, which level to display, and
 * one hanger per shout level whose text is the card's game text rendered for that level. Hangers
 * are rebuilt only when the game text version changes. The combined Version sums the base version
 * and three attribute versions, so a change to any of them changes the total.
 * ParseTokenToEntityValue resolves each text token for the parser.
 */
using System.Collections.Generic;
using System.Linq;
using cardinal.attributes;
using solnerex.core.attributes;
using solnerex.core.data;
using solnerex.core.data.composition;
using solnerex.core.localization;
using solnerex.core.ui.text.parsing;
using solnerex.core.ui.text.parsing.nodes;
using hydra.attributes;
using hydra.enums;

namespace cardinal.data {
	public class ShoutCardData : VersionedDataComponent {
		private readonly IAttribute<ShoutLevel[]> shoutLevelsAttr;
		private readonly IAttribute<LocalizableText> gameText;
		private readonly IAttribute<int?> currentLevelAttr;
		private readonly IAttribute<Subtypes[]> subtypesAttr;

		public ShoutCardData(ReadOnlyAttributes card) {
			currentLevelAttr = card.GetAttribute(HydraAttributes.HydraShoutInfoInt);
			shoutLevelsAttr = card.GetAttribute(HydraAttributes.HydraShoutLevelList);
			gameText = card.GetAttribute(HydraAttributes.HydraGameText);
			subtypesAttr = card.GetAttribute(HydraAttributes.HydraSubtypeList);
		}

		public bool IsShout => subtypesAttr.Value != null && subtypesAttr.Value.Contains(Subtypes.Shout);

		/// <summary>
		/// Zero when the level list is null, so no hangers are generated.
		/// </summary>
		private int maxShoutLevel => shoutLevelsAttr.Value == null ? 0 : shoutLevelsAttr.Value.Length;

		/// <summary>
		/// A null current level plus one stays null and falls back to 1; current level 0 also gives
		/// 1, and level 2 gives 3. Non-shout cards get -1.
		/// </summary>
		public int DisplayedLevel => !IsShout ? -1 : (currentLevelAttr.Value + 1 ?? 1);

		private ShoutHanger[] allLevelHangers;
		private ulong cachedTextVersion = 0;
		public IEnumerable<IMozHangerModel> Hangers {
			get {
				if (!IsShout) {
					return null;
				}

				// cachedTextVersion starts at 0, so a first read with a nonzero text version
				// builds the hangers.
				if (cachedTextVersion != gameText.Version) {
					cachedTextVersion = gameText.Version;
					allLevelHangers = generateLevelHangers();
				}
				// Skipping DisplayedLevel entries leaves only levels above the current one: with
				// current level 1 and three levels, DisplayedLevel is 2 and only the hanger titled
				// level 3 remains.
				return allLevelHangers.Skip(DisplayedLevel).Select(shoutHanger => shoutHanger as IMozHangerModel);
			}
		}
		private ShoutHanger[] generateLevelHangers() {
			ShoutHanger[] ret = new ShoutHanger[maxShoutLevel];
			for (var i = 0; i < ret.Length; ++i) {
				MutableAttributes fakeCard = new MutableAttributes();
				fakeCard.SetAttribute(HydraAttributes.HydraShoutInfoInt.Factory(i));

				string text = DynamicTextParser.ParseText(gameText.Value.DisplayText, token => ParseTokenToEntityValue(token, HydraAttributes.Definitions, fakeCard));
				ret[i] = new ShoutHanger(i, text);
			}
			return ret;
		}

		internal class ShoutHanger : IMozHangerModel, IVersionedModel {
			private const string LEVEL_TEMPLATE = "shout.hanger.level.text";

			public string Title { get; private set; }
			public string Description { get; private set; }

			public readonly int Level;

			public ShoutHanger(int level, string text) {
				// Stored one-based, so index 0 becomes Level 1 and the title shows 1.
				Level = level + 1;
				Title = L.LT(LEVEL_TEMPLATE, Level);
				Description = text;
			}

			public int InstanceCount => 0;
			ulong IVersionedModel.Version => 1;
		}

		public override ulong Version => base.Version +
			currentLevelAttr.Version +
			shoutLevelsAttr.Version +
			gameText.Version;

		public static IValueNode ParseTokenToEntityValue(string token, IAttributeDefinitions attributeDefinitions, params IHasAttributes[] attributeLookups) {
			string value;

			int iToken;
			// A numeric token naming a defined attribute takes the first non-null value across the
			// lookups, in the order given; if none has one, the value stays null.
			if (int.TryParse(token, out iToken) && attributeDefinitions[iToken] != null) {
				value = null;
				foreach (var hasAttributes in attributeLookups) {
					var attribute = hasAttributes.GetAttribute(iToken);
					if (attribute.Value != null) {
						value = attribute.Value.ToString();
						break;
					}
				}
			} else if(token == "IsEntity") {
				value = "true";
			}
			else {
				// Any other token goes through L.LocalizeIfNeeded.
				value = L.LocalizeIfNeeded(token);
			}
			return new LiteralValue(value);
		}
	}
}
