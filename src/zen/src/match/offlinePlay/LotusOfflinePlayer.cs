/*
 * Sets up one player's side of an offline match. It creates named piles for hand, deck, scoring,
 * guardians and special powers, plus a trade ability. It then fills the deck with petal cards
 * sized by player count, adds two guardians and puts four special powers in the store, shuffling
 * the deck last. HasSpecialPower looks only in the SpecialPowers pile, which the constructor
 * leaves empty, not in the store.
 */
using solnerex.core;
using solnerex.core.account;
using solnerex.core.localization;
using offlinePlay.offlineEntities;
using System.Linq;
using zen.attributes;
using zen.enums;
using zen.src.match.offlinePlay.abilities;
using zen.src.match.offlinePlay.zen;

namespace zen.src.match.offlinePlay
{
	public class LotusOfflinePlayer:OfflinePlayerEntity
	{
		public readonly OfflineEntity Hand;
		public readonly OfflineEntity Deck;
		public readonly OfflineEntity ScoringPile;
		public readonly OfflineEntity Guardians;
		public readonly OfflineEntity SpecialPowerStore;
		public readonly OfflineEntity SpecialPowers;
		public readonly System.Collections.Generic.List<OfflineEntity> AbilityRestrictions = new System.Collections.Generic.List<OfflineEntity>();
		public bool AutoDrawFromDeck = false;

		public LotusOfflinePlayer(AccountID accountID, string name, int totalPlayers)
			: base(accountID, "com.sylevia.zen.rules.entities.LotusPlayerEntity")
		{
			Has(LotusAttributes.Name, new LocalizableText(name));
			Hand = new OfflinePile("hand", this);
			Deck = new OfflinePile("deck", this);
			ScoringPile = new OfflinePile("scoring_pile", this);
			Guardians = new OfflinePile("guardians", this);
			SpecialPowerStore = new OfflinePile("special_power_store", this);
			SpecialPowers = new OfflinePile("special_powers", this);
			new TradePetalsAbility("trade_ability", this).MoveTo(this);

			var factory = Finder.FindOrThrow<LotusOfflineArchetypes>();

			int[] numberOfPetals;

			// Tables are indexed by petal count, so only entries 3 to 7 are read and the leading
			// zeros just pad the front. Any count other than 4 or 3 takes the two-player table: 4
			// players get 21 petal cards, 3 players get 26 and 2 players get 31.
			if (totalPlayers == 4)
			{
				numberOfPetals = new[] { 0, 0, 0, 3, 4, 5, 5, 4 };
			}
			else if (totalPlayers == 3)
			{
				numberOfPetals = new[] { 0, 0, 0, 4, 5, 6, 6, 5 };
			}
			else // 2 player
			{
				numberOfPetals = new[] { 0, 0, 0, 5, 6, 7, 7, 6 };
			}


			for (int i = 3; i <= 7; i++)
			{
				for (int j = 0; j < numberOfPetals[i]; j++)
				{
					// The first card of each petal count carries two guardians and the rest carry
					// one, so with two players the 3-petal cards are one 3/2 and four 3/1.
					factory.CreatePetal(i, j == 0 ? 2 : 1, Deck, this);
				}
			}

			// Guardians fill slots 0 and 1, each worth one guardian.
			for (int i = 0; i < 2; i++)
			{
				factory.CreateGuardian(i, 1, Guardians, this);
			}

			new OfflineEntity(this).MoveTo(SpecialPowerStore)
				.Has(LotusAttributes.Description, new LocalizableText("Gain Five Points"))
				.Has(LotusAttributes.SpecialPowerType, SpecialPowerTypes.FivePoints);

			new OfflineEntity(this).MoveTo(SpecialPowerStore)
				.Has(LotusAttributes.Description, new LocalizableText("Elder Guardian"))
				.Has(LotusAttributes.SpecialPowerType, SpecialPowerTypes.ElderGuardian);

			new OfflineEntity(this).MoveTo(SpecialPowerStore)
				.Has(LotusAttributes.Description, new LocalizableText("Enlightened Path"))
				.Has(LotusAttributes.SpecialPowerType, SpecialPowerTypes.EnlightenedPath);

			new OfflineEntity(this).MoveTo(SpecialPowerStore)
				.Has(LotusAttributes.Description, new LocalizableText("Infinite Growth"))
				.Has(LotusAttributes.SpecialPowerType, SpecialPowerTypes.InfiniteGrowth);

			// Shuffling comes after every petal is created, so the printed order above never
			// reaches play.
			Deck.Shuffle();
		}

		public bool HasSpecialPower(SpecialPowerTypes type)
		{
			// A child without a type attribute reads as FivePoints, so it matches only that type.
			return SpecialPowers.Children.Any(a=>a.GetAttributeValue(LotusAttributes.SpecialPowerType, SpecialPowerTypes.FivePoints) == type);
		}

		public override string ToString()
		{
			return "[Player " + (string)GetAttributeValue(LotusAttributes.Name, new LocalizableText("???")) + "]"; 
		}
		
	}
}
