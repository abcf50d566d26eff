/*
 * Each predicate compares fixed strings, or the CardType attribute, and returns false for a null
 * input. All the pile predicates go through isPile with a different name key, so a new pile kind
 * needs only one more one-line wrapper with its key. Player and pile tests read the entity name,
 * piles also their NameData, and card tests only the attribute, so a card entity is never taken
 * for a pile.
 */
using solnerex.core.data;
using solnerex.core.localization;
using solnerex.core.match;
using zen.attributes;
using zen.enums;

namespace zen.match {
	/// <summary>
	/// Tells the table's entities apart: players by their rules class, piles by their name key,
	/// cards by their card type.
	/// </summary>
	public static class EntityUtil {
		/// <summary>
		/// Compared by exact, case-sensitive equality; an entity whose name differs in any way is
		/// neither a player nor a pile.
		/// </summary>
		private const string playerClass = "com.sylevia.zen.rules.entities.ZenPlayerEntity";
		private const string playAreaClass = "com.sylevia.zen.rules.entities.ZenPlayArea";

		public static bool IsPlayer(EntityComponent entity) {
			return entity != null && entity.EntityName == playerClass;
		}

		/// <summary>
		/// A pile of the rules' play area class whose name key is the one asked for.
		/// </summary>
		static bool isPile(EntityComponent entity, string name) {
			NameData data;
			// The name check runs before TryGetOne, so NameData is looked up only on play-area
			// entities; one without NameData counts as no pile.
			return entity != null && entity.EntityName == playAreaClass && entity.TryGetOne(out data) && data.UnlocalizedName == name;
		}

		/// <summary>
		/// Unlike the others, this takes the pile's display text rather than an entity and matches
		/// the text's ID key, not the play-area class.
		/// </summary>
		public static bool IsHand(LocalizableText name) { return name != null && name.ID == "hand"; }
		public static bool IsBoard(EntityComponent entity) { return isPile(entity, "board"); }
		public static bool IsTileDeckPile(EntityComponent entity) { return isPile(entity, "deck"); }
		public static bool IsDedicationPointPile(EntityComponent entity) { return isPile(entity, "dedication_pile"); }
		public static bool IsDedicationPileFourOfAKind(EntityComponent entity) { return isPile(entity, "dedication_pile_four_of_a_kind"); }
		public static bool IsDedicationPileOneOfEach(EntityComponent entity) { return isPile(entity, "dedication_pile_one_of_each"); }
		public static bool IsDedicationPileThreePair(EntityComponent entity) { return isPile(entity, "dedication_pile_three_pair"); }
		public static bool IsDedicationPileFiveOfAKind(EntityComponent entity) { return isPile(entity, "dedication_pile_five_of_a_kind"); }
		public static bool IsDedicationPileFullHouse(EntityComponent entity) { return isPile(entity, "dedication_pile_full_house"); }
		public static bool IsDedicationPileFiveUnique(EntityComponent entity) { return isPile(entity, "dedication_pile_five_unique"); }
		public static bool IsLanternPileWhite(EntityComponent entity) { return isPile(entity, "lantern_pile_white"); }
		public static bool IsLanternPileBlue(EntityComponent entity) { return isPile(entity, "lantern_pile_blue"); }
		public static bool IsLanternPileRed(EntityComponent entity) { return isPile(entity, "lantern_pile_red"); }
		public static bool IsLanternPileGreen(EntityComponent entity) { return isPile(entity, "lantern_pile_green"); }
		public static bool IsLanternPileBlack(EntityComponent entity) { return isPile(entity, "lantern_pile_black"); }
		public static bool IsLanternPileOrange(EntityComponent entity) { return isPile(entity, "lantern_pile_orange"); }
		public static bool IsLanternPilePurple(EntityComponent entity) { return isPile(entity, "lantern_pile_purple"); }
		public static bool IsLanternPileRainbow(EntityComponent entity) { return isPile(entity, "lantern_pile_rainbow"); }

		/// <summary>
		/// Shared by the three card tests below, which differ only in the CardTypes value passed.
		/// </summary>
		static bool isCardType(EntityComponent entity, CardTypes type) {
			// An entity with no card type yields a null Value, which equals no CardTypes member,
			// so the result is false.
			return entity != null && entity.GetAttribute(ZenAttributes.CardType).Value == type;
		}

		/// <summary>
		/// Any entity with a card type.
		/// </summary>
		public static bool IsCard(EntityComponent entity) {
			// True whenever CardType is set, whatever its value.
			return entity != null && entity.GetAttribute(ZenAttributes.CardType).Value.HasValue;
		}

		public static bool IsWaterTileCard(EntityComponent entity) { return isCardType(entity, CardTypes.LakeTile); }
		public static bool IsDedicationCard(EntityComponent entity) { return isCardType(entity, CardTypes.DedicationToken); }
		public static bool IsLanternCard(EntityComponent entity) { return isCardType(entity, CardTypes.Lantern); }
	}
}
