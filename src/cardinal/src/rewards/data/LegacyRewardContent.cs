/*
 * Defines the data components that describe a reward's contents, and LegacyWrappedReward, which
 * builds them from reward definitions. Each LegacyWrappedReward owns one DataComposition holding a
 * reward type, an amount and text fields, created by initContentData before anything else. Parsing
 * each RewardDefinition then updates those shared components and may add archetype entries. A
 * chest-built reward starts closed and defers parsing until IsOpen is first set to true, while
 * list-built rewards parse at once and start open. Views read the composition, so the order of the
 * definitions decides the final reward type and header.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using solnerex.core.archetypes;
using solnerex.core.data.composition;
using solnerex.core.localization;
using solnerex.core.products;

namespace cardinal.src.rewards.data
{
	/// <summary>
	/// Counts how many units were earned; it starts at startValue, which defaults to 0, and changes
	/// only through Increment.
	/// </summary>
	public class AmountEarned : DataComponent
	{
		public int Value { get; private set; }

		public AmountEarned(int startValue = 0)
		{
			Value = startValue;
		}

		public void Increment(int value = 1)
		{
			Value += value;
		}

		/// <summary>
		/// Appends the current count after the base string.
		/// </summary>
		public override string ToString()
		{
			return string.Format("{0} {1}", base.ToString(), Value);
		}
	}

	public class ArchetypesEarned : DataComponent
	{
		private readonly List<ArchetypeComponent> archetypes;

		/// <summary>
		/// Keeps the given archetypes in a new list; with no arguments the list starts empty.
		/// </summary>
		public ArchetypesEarned(params ArchetypeComponent[] archetypes)
		{
			if (archetypes.Length > 0) {
				this.archetypes = new List<ArchetypeComponent>(archetypes);
			}
			else {
				this.archetypes = new List<ArchetypeComponent>();
			}
		}

		public void Add(ArchetypeComponent card)
		{
			archetypes.Add(card);
		}

		public IEnumerator GetEnumerator()
		{
			return archetypes.GetEnumerator();
		}

		/// <summary>
		/// The index is 1-based, so GetArchetype(1) returns the first archetype. A number above the
		/// count returns null.
		/// </summary>
		public ArchetypeComponent GetArchetype(int number)
		{
			ArchetypeComponent archetype = null;
			if (number <= archetypes.Count) {
				archetype = archetypes[number - 1];
			}
			return archetype;
		}
	}

	/// <summary>
	/// Holds the text shown with a reward. All strings start empty and Show starts true;
	/// ToggleRewardTextDisplay hides the text object when Show is false.
	/// </summary>
	public class RewardText : DataComponent
	{
		public string Header;
		public string Subheader;
		public string Description;

		public bool Show; // Lazy hack to avoid more boilerplate

		public RewardText()
		{
			Header = string.Empty;
			Subheader = string.Empty;
			Description = string.Empty;
			Show = true;
		}
	}

	/// <summary>
	/// The kind of reward inside a wrapper. Every set of Value marks the component dirty, even when
	/// the value is unchanged; the constructor also goes through the setter.
	/// </summary>
	public class InternalRewardType : VersionedDataComponent
	{
		public enum Type
		{
			NONE,
			Gems,
			Gold,
			Card,
			Pack,
			Deck,
			LevelUp,
			Tickets,
			AttributeIntroCards,
			RacialPerkCards,
			Title,
			Map,
			Disc
		}

		private Type _Value;

		public Type Value
		{
			get { return _Value; }
			set
			{
				_Value = value;
				markDirty();
			}
		}

		public InternalRewardType(Type value)
		{
			Value = value;
		}
	}

	// For sake of efficiency represent the contents of the container in 2 parts:
	// container type and reward types. Because we can have multiple types of reward
	// contents we'll need further sub types of #2 to help identify which data goes where.
	public class LegacyWrappedReward : VersionedDataComponent
	{
		public enum Containers
		{
			NONE,
			Book,
			Bag,
			Deck
		}

		/// <summary>
		/// RevealedRewardContent picks the guild-rank or quest prefab from this value before
		/// looking at the reward type.
		/// </summary>
		public enum Context
		{
			None,
			FromQuest,
			FromGuildRank
		}

		public DataComposition InternalContent { get; private set; }
		public Containers Exterior { get; private set; }

		/// <summary>
		/// Definitions from a chest, parsed only when the chest is opened. List-built rewards never
		/// set this field, and the IsOpen setter never reads it for them because they start open.
		/// </summary>
		private RewardDefinition[] cachedInteralRewards;

		private InternalRewardType internalRewardType;
		private AmountEarned amountEarned;
		private RewardText textFields;

		public readonly Context ExtraContext;

		public LegacyWrappedReward(hydra.adventure.ChestReward chest)
		{
			initContentData();

			// Only "Book" maps to the book container. "CoinPurse" and any unrecognized type map to
			// a bag, and the unrecognized case also logs a warning.
			switch (chest.ChestType) {
				case "Book":
					Exterior = Containers.Book;
					break;
				case "CoinPurse":
					Exterior = Containers.Bag;
					break;
				default:
					Exterior = Containers.Bag;
					UnityEngine.Debug.LogWarningFormat("Unrecognized container type: {0}", chest.ChestType);
					break;
			}
			isOpen = false;
			// The rewards are stored but not parsed yet; parsing waits until IsOpen becomes true.
			cachedInteralRewards = chest.Rewards;
		}

		public LegacyWrappedReward(IList<RewardDefinition> defs, bool ignoreContainer = true)
		{
			initContentData();

			isOpen = true;
			Containers tmpContainer = Containers.NONE;
			for (int i = 0; i < defs.Count; ++i) {
				parse(defs[i], out tmpContainer);
			}
			// Only the last definition's container survives. For example, [currency, level-up]
			// gives Book. With ignoreContainer, which is the default, Exterior is NONE (0).
			Exterior = ignoreContainer ? 0 : tmpContainer;
		}

		/// <summary>
		/// Adds the guild to the content and uses its localized name as the header, overwriting any
		/// header set while parsing. A null or empty guild clears the header instead.
		/// </summary>
		public LegacyWrappedReward(IList<RewardDefinition> defs, string guild) : this(defs)
		{
			InternalContent.Add(new AssociatedGuild(guild));

			if (string.IsNullOrEmpty(guild)) {
				textFields.Header = string.Empty;
			}
			else {
				textFields.Header = L.LT(string.Format("guild.name.{0}", guild));
			}
		}

		public LegacyWrappedReward(IList<RewardDefinition> defs, string guild, string description) : this(defs, guild)
		{
			ExtraContext = Context.FromQuest;
			textFields.Description = description;
			// The quest context takes its description from the caller and its subheader from the
			// point-reward key formatted with 1.
			textFields.Subheader = L.LT("guild.quest.rewardsDialog.pointreward", 1);
		}

		public LegacyWrappedReward(IList<RewardDefinition> defs, string guild, int level) : this(defs, guild)
		{
			ExtraContext = Context.FromGuildRank;
			// The guild-rank context shows the reached level in the subheader.
			textFields.Subheader = L.LT("guild.levelUp.rewardsDialog.result", level);
		}

		/// <summary>
		/// This must run first in every constructor, because parse writes into these components.
		/// The composition is built from these same instances, so later changes to the fields show
		/// through it.
		/// </summary>
		private void initContentData()
		{
			internalRewardType = new InternalRewardType(InternalRewardType.Type.NONE);
			amountEarned = new AmountEarned();
			textFields = new RewardText();

			InternalContent = new DataComposition(new DataComponent[] { internalRewardType, amountEarned, textFields });
		}

		private bool isOpen;

		public bool IsOpen
		{
			get { return isOpen; }
			set
			{
				// Only a change from false to true does work: the cached chest rewards are parsed
				// once and the component is marked dirty. Setting false, or setting true again,
				// does nothing.
				if (value && !isOpen) {
					isOpen = value;
					for (int i = 0; i < cachedInteralRewards.Length; ++i) {
						parse(cachedInteralRewards[i]);
					}
					markDirty();
				}
			}
		}

		private bool interactable = true;

		public bool Interactable
		{
			// An opened reward is never interactable, whatever the flag holds.
			get { return interactable && !IsOpen; }
			set { interactable = value; }
		}

		/// <summary>
		/// Dispatches on the definition's runtime type. A level-up or archetype reward reports Book
		/// and a currency reward reports Bag; anything else adds no content and reports NONE.
		/// </summary>
		private void parse(RewardDefinition def, out Containers exterior)
		{
			if (def is hydra.products.LevelUpReward) {
				addContentForReward(def as hydra.products.LevelUpReward);
				exterior = Containers.Book;
			}
			else if (def is hydra.products.HydraCurrencyReward) {
				addContentForReward(def as hydra.products.HydraCurrencyReward);
				exterior = Containers.Bag;
			}
			else if (def is hydra.products.ArchetypeReward) {
				addContentForReward(def as hydra.products.ArchetypeReward);
				exterior = Containers.Book;
			}
			else {
				exterior = Containers.NONE;
			}
		}

		private void parse(RewardDefinition def)
		{
			Containers dummy;
			parse(def, out dummy);
		}

		private void addContentForReward(hydra.products.LevelUpReward def)
		{
			internalRewardType.Value = InternalRewardType.Type.LevelUp;
			textFields.Header = L.LT("match.victory.overview.cardProgression");
		}

		private void addContentForReward(hydra.products.HydraCurrencyReward def)
		{
			// The currency type picks the reward type and header. An unknown currency logs an
			// error, but its amount is still added.
			if (def.CurrencyType == hydra.attributes.HydraAttributes.ArenaTicket.Key) {
				internalRewardType.Value = InternalRewardType.Type.Tickets;
				textFields.Header = L.LT("match.victory.overview.arenatickets");
			}
			else if (def.CurrencyType == hydra.attributes.HydraAttributes.GoldCurrency.Key) {
				internalRewardType.Value = InternalRewardType.Type.Gold;
				textFields.Header = L.LT("match.victory.overview.gold");
			}
			else if (def.CurrencyType == hydra.attributes.HydraAttributes.SoulGemsCurrency.Key) {
				internalRewardType.Value = InternalRewardType.Type.Gems;
				textFields.Header = L.LT("match.victory.overview.soulgems");
			}
			else {
				UnityEngine.Debug.LogErrorFormat("Unexepcted currency type: {0}", def.CurrencyType);
			}

			// Amounts accumulate across definitions; for example, 50 gold followed by 25 gold
			// leaves Value at 75.
			amountEarned.Increment(def.RewardAmount);
		}

		private void addContentForReward(hydra.products.ArchetypeReward def)
		{
			// Determine what this card is (archetype, deck, pack, whatever):
			Archetypes baseArchetypes = Archetypes.Find();
			// Resolves the reward's product ID through the global Archetypes table.
			ArchetypeComponent archetype = baseArchetypes.All[def.RewardProductID];

			// See if we've already worked with this data before and update it
			ArchetypesEarned previousData;
			// If an ArchetypesEarned entry already exists, this definition is a repeat. The count
			// grows and the header is rewritten with it, and no new archetype is stored. A
			// different archetype only logs an error. For example, three definitions of the same
			// pack end with Pack, a count of 3 and the newPacks label.
			if (InternalContent.TryGetOne(out previousData)) {
				if (previousData.GetArchetype(1).ArchetypeID != archetype.ArchetypeID) {
					UnityEngine.Debug.LogErrorFormat("Multiple archetypes  type: {0}", previousData.GetArchetype(1).ArchetypeID);
				}

				// Hack to account for composition being final.
				amountEarned = InternalContent.GetOne<AmountEarned>();
				amountEarned.Increment();

				string label = internalRewardType.Value == InternalRewardType.Type.Pack ? "match.victory.overview.newPacks" : "match.victory.overview.newCards";
				textFields.Header = L.LT(label, amountEarned.Value);
				// Returning here skips the type detection and the final increment below.
				return; // bail before we overwrite old stuff
			}
			else { // This is our initial parse
				InternalContent.Add(new ArchetypesEarned(archetype));
			}

			// Figure out exactly what this thing is
			HydraProductData hydraData;
			// Archetypes carrying HydraProductData are products: a pack, a deck, a campaign (Map)
			// or an external product (Disc). Without it, the archetype is treated as a single card
			// and also gets an ArchetypeStack of 1.
			if (archetype.TryGetOne<HydraProductData>(out hydraData)) {
				switch (hydraData.ProductType) {
					case hydra.enums.ProductTypes.Packs:
						internalRewardType.Value = InternalRewardType.Type.Pack;
						textFields.Header = L.LT("match.victory.overview.newPack", amountEarned.Value);
						break;
					case hydra.enums.ProductTypes.Decks:
						internalRewardType.Value = InternalRewardType.Type.Deck;
						textFields.Header = L.LT("match.victory.overview.newDeck");
						break;
					case hydra.enums.ProductTypes.Campaigns:
						internalRewardType.Value = InternalRewardType.Type.Map;
						textFields.Header = L.LT("rewards.newmap");
						break;
					case hydra.enums.ProductTypes.ExternalProduct:
						internalRewardType.Value = InternalRewardType.Type.Disc;
						textFields.Header = L.LT("rewards.promo");
						break;
					default:
						UnityEngine.Debug.LogErrorFormat("Unexpected product type: {0}", hydraData.ProductType);
						break;
				}
			}
			else {
				internalRewardType.Value = InternalRewardType.Type.Card;
				InternalContent.Add(new hydra.deckeditor.ArchetypeStack(archetype, 1));
				textFields.Header = L.LT("match.victory.overview.newCard");
			}

			// The first parse of an archetype counts one unit.
			amountEarned.Increment();
		}
	}
}
