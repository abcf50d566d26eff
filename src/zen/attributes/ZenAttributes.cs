/*
 * Declares a fixed registry of typed attribute definitions. Each one is a public static
 * AttributeDefinition<T> built from an integer key and a value type, and all of them are also
 * exposed through the Definitions object. Callers that hold a static instance use it directly.
 * Code that only has a raw integer key goes through Definitions to recover the definition, its
 * value type or its field name. The nested _Lookup keeps three parallel views of the same set: an
 * array for enumeration, a switch for key lookup, and reflection over the static fields for names.
 * Static initialization order matters, because creating _Lookup reads every field.
 */
using solnerex.core.attributes;
using solnerex.core.account;
using System.Collections.Generic;
using solnerex.core.match;
using System.Collections;
using zen.enums;
using solnerex.core.guild;
using solnerex.core.archetypes;
using solnerex.core.products;
using solnerex.core.achievements;
using solnerex.core.progression;
using solnerex.core.tournament;
using solnerex.core.timers;
using solnerex.core.localization;
using solnerex.core.ids;
using solnerex.core.deck;
using System;
using UnityEngine;
using System.Reflection;

namespace zen.attributes {
	
	/// <summary>
	/// Holds no state beyond its static fields. Each field's integer argument is that attribute's
	/// key, and the same number must appear as a case in the _Lookup indexer, or a lookup by that
	/// key returns null or a different definition. Adding an attribute therefore takes three edits:
	/// a field here, an entry in the list array and a case in the switch.
	/// </summary>
	public static class ZenAttributes {
		/// <summary>
		/// Attributes whose values are value types use nullable forms such as long?, int? and
		/// bool?, so they can hold null as well as a value. Reference-typed ones such as string,
		/// arrays, dictionaries and the ID types allow null already.
		/// </summary>
		public static AttributeDefinition<long?> AccountCreatedOn = new AttributeDefinition<long?>(10487);
		public static AttributeDefinition<GuildID> AccountGuildID = new AttributeDefinition<GuildID>(10430);
		public static AttributeDefinition<long?> AccountLastLogoutTime = new AttributeDefinition<long?>(10380);
		public static AttributeDefinition<int?> AccountLevel = new AttributeDefinition<int?>(10420);
		public static AttributeDefinition<int?> AccountLevelXP = new AttributeDefinition<int?>(10400);
		public static AttributeDefinition<int?> AccountPreviousLevelXP = new AttributeDefinition<int?>(10410);
		public static AttributeDefinition<Dictionary<int, int>> AccountSettings = new AttributeDefinition<Dictionary<int, int>>(10230);
		public static AttributeDefinition<int?> AccountXP = new AttributeDefinition<int?>(10390);
		public static AttributeDefinition<string> AdditionalSearchTokens = new AttributeDefinition<string>(10921);
		public static AttributeDefinition<string> Address = new AttributeDefinition<string>(10231);
		public static AttributeDefinition<bool?> Administrator = new AttributeDefinition<bool?>(10240);
		public static AttributeDefinition<ArchetypeID> ArchID = new AttributeDefinition<ArchetypeID>(10000);
		public static AttributeDefinition<long?> AvailableOnDate = new AttributeDefinition<long?>(10560);
		public static AttributeDefinition<bool?> Banned = new AttributeDefinition<bool?>(10250);
		public static AttributeDefinition<string> Birthdate = new AttributeDefinition<string>(10290);
		public static AttributeDefinition<ScenarioID> Campaign = new AttributeDefinition<ScenarioID>(10010);
		public static AttributeDefinition<bool?> CanTrade = new AttributeDefinition<bool?>(10260);
		public static AttributeDefinition<bool?> CannotCloneDeck = new AttributeDefinition<bool?>(10940);
		public static AttributeDefinition<bool?> CannotDeleteDeck = new AttributeDefinition<bool?>(10750);
		public static AttributeDefinition<bool?> CannotEditDeck = new AttributeDefinition<bool?>(10760);
		public static AttributeDefinition<bool?> CannotRenameDeck = new AttributeDefinition<bool?>(10930);
		public static AttributeDefinition<string> CardImage = new AttributeDefinition<string>(10020);
		public static AttributeDefinition<int?> CardNumber = new AttributeDefinition<int?>(10030);
		/// <summary>
		/// Keys are not contiguous and do not follow declaration order. Most sit in one five-digit
		/// range, others like this one use larger numbers, and a few are nine- or ten-digit or
		/// negative. The lookup matches exact int values, so any int works as a key as long as no
		/// other attribute uses it.
		/// </summary>
		public static AttributeDefinition<CardTypes?> CardType = new AttributeDefinition<CardTypes?>(1100000);
		public static AttributeDefinition<int?> CardVersion = new AttributeDefinition<int?>(10035);
		public static AttributeDefinition<bool?> Catalog = new AttributeDefinition<bool?>(10280);
		public static AttributeDefinition<string> CatalogID = new AttributeDefinition<string>(10570);
		public static AttributeDefinition<Dictionary<int, int>> ChallengeProgress = new AttributeDefinition<Dictionary<int, int>>(1100140);
		public static AttributeDefinition<bool?> ClientStartsMission = new AttributeDefinition<bool?>(10440);
		public static AttributeDefinition<Colors?> Color = new AttributeDefinition<Colors?>(1100010);
		public static AttributeDefinition<Colors[]> ColorList = new AttributeDefinition<Colors[]>(1100020);
		public static AttributeDefinition<object[]> CompletionRequirements = new AttributeDefinition<object[]>(10040);
		public static AttributeDefinition<EntityID> ControllingPlayer = new AttributeDefinition<EntityID>(1100040);
		public static AttributeDefinition<Coordinates> Coordinates = new AttributeDefinition<Coordinates>(1100030);
		public static AttributeDefinition<string> CountryCode = new AttributeDefinition<string>(10300);
		public static AttributeDefinition<AchievementID[]> CurrentDailyQuests = new AttributeDefinition<AchievementID[]>(400540);
		public static AttributeDefinition<int?> CustomNumber = new AttributeDefinition<int?>(10050);
		public static AttributeDefinition<ArchetypeID[]> DeckArchetypeList = new AttributeDefinition<ArchetypeID[]>(10830);
		public static AttributeDefinition<DeckID> DeckDefinitionID = new AttributeDefinition<DeckID>(10820);
		public static AttributeDefinition<TournamentEntryID> DeckEntryID = new AttributeDefinition<TournamentEntryID>(10770);
		public static AttributeDefinition<LocalizableText> DeckName = new AttributeDefinition<LocalizableText>(10800);
		public static AttributeDefinition<string[]> DeckTags = new AttributeDefinition<string[]>(10910);
		public static AttributeDefinition<string> DeckUnlockType = new AttributeDefinition<string>(10810);
		public static AttributeDefinition<int?> DeckVersion = new AttributeDefinition<int?>(10780);
		public static AttributeDefinition<DedicationTypes?> DedicationType = new AttributeDefinition<DedicationTypes?>(1100050);
		public static AttributeDefinition<ItemTypes?> DeliverableType = new AttributeDefinition<ItemTypes?>(10700);
		public static AttributeDefinition<LocalizableText> Description = new AttributeDefinition<LocalizableText>(10060);
		public static AttributeDefinition<ArchetypeID> DisplayArchetype = new AttributeDefinition<ArchetypeID>(10070);
		public static AttributeDefinition<int?> Elo = new AttributeDefinition<int?>(1100160);
		public static AttributeDefinition<string> Email = new AttributeDefinition<string>(10310);
		public static AttributeDefinition<ArchetypeID[]> EntryPacks = new AttributeDefinition<ArchetypeID[]>(10740);
		public static AttributeDefinition<object[]> EntryRequirements = new AttributeDefinition<object[]>(10080);
		public static AttributeDefinition<int?> EulaVersion = new AttributeDefinition<int?>(10480);
		public static AttributeDefinition<bool?> ExpansionOnly = new AttributeDefinition<bool?>(1100210);
		public static AttributeDefinition<int?> FavorTokens = new AttributeDefinition<int?>(1100060);
		public static AttributeDefinition<string[]> FriendList = new AttributeDefinition<string[]>(10320);
		public static AttributeDefinition<string> FullName = new AttributeDefinition<string>(10321);
		public static AttributeDefinition<GenderTypes?> Gender = new AttributeDefinition<GenderTypes?>(10220);
		public static AttributeDefinition<int?> GiftTokens = new AttributeDefinition<int?>(1100190);
		public static AttributeDefinition<ArchetypeID> GroupWithProduct = new AttributeDefinition<ArchetypeID>(10960);
		public static AttributeDefinition<bool?> GuestAccount = new AttributeDefinition<bool?>(200005);
		public static AttributeDefinition<string> GuildMessage = new AttributeDefinition<string>(10880);
		public static AttributeDefinition<int[]> HasChoices = new AttributeDefinition<int[]>(10980);
		public static AttributeDefinition<int?> PavilionPlayerOrientation = new AttributeDefinition<int?>(1100170);
		public static AttributeDefinition<int?> PavilionsRemaining = new AttributeDefinition<int?>(1100180);
		public static AttributeDefinition<bool?> HasPlatform = new AttributeDefinition<bool?>(1100070);
		public static AttributeDefinition<bool?> Hidden = new AttributeDefinition<bool?>(10090);
		public static AttributeDefinition<string> IPAddress = new AttributeDefinition<string>(10460);
		public static AttributeDefinition<string> ImageURL = new AttributeDefinition<string>(10510);
		public static AttributeDefinition<bool?> InPlay = new AttributeDefinition<bool?>(10110);
		public static AttributeDefinition<bool?> IsBase = new AttributeDefinition<bool?>(10120);
		public static AttributeDefinition<bool?> IsDeleted = new AttributeDefinition<bool?>(10130);
		public static AttributeDefinition<bool?> IsNPC = new AttributeDefinition<bool?>(10620);
		public static AttributeDefinition<bool?> IsTradable = new AttributeDefinition<bool?>(10640);
		public static AttributeDefinition<bool?> IsTutorial = new AttributeDefinition<bool?>(10720);
		public static AttributeDefinition<string> Language = new AttributeDefinition<string>(10486);
		public static AttributeDefinition<long?> LastCollectionLossTime = new AttributeDefinition<long?>(10470);
		public static AttributeDefinition<long?> LastDailyQuestAwardTime = new AttributeDefinition<long?>(400550);
		public static AttributeDefinition<long?> LastValidatedDate = new AttributeDefinition<long?>(10870);
		public static AttributeDefinition<int?> Level = new AttributeDefinition<int?>(10330);
		public static AttributeDefinition<string> LocalAddress = new AttributeDefinition<string>(10340);
		public static AttributeDefinition<int?> MaximumNumberOfPurchases = new AttributeDefinition<int?>(10580);
		public static AttributeDefinition<int?> MinPlayers = new AttributeDefinition<int?>(1100080);
		/// <summary>
		/// Declared here between MinPlayers and ModifiesAttributes, but the list array in _Lookup
		/// places SoliID after SniffingEnabled. Enumeration order follows that array rather than
		/// the order of these fields.
		/// </summary>
		public static AttributeDefinition<SolitaireID> SoliID = new AttributeDefinition<SolitaireID>(10210);
		public static AttributeDefinition<object[]> ModifiesAttributes = new AttributeDefinition<object[]>(10710);
		public static AttributeDefinition<bool?> Mute = new AttributeDefinition<bool?>(10270);
		public static AttributeDefinition<int?> MuteLevel = new AttributeDefinition<int?>(10275);
		public static AttributeDefinition<LocalizableText> Name = new AttributeDefinition<LocalizableText>(10140);
		public static AttributeDefinition<bool?> NoNameChange = new AttributeDefinition<bool?>(10840);
		public static AttributeDefinition<int?> NumberOfCardsInBooster = new AttributeDefinition<int?>(10200);
		public static AttributeDefinition<int?> NumberOfGames = new AttributeDefinition<int?>(10150);
		public static AttributeDefinition<int?> NumberOfGamesLost = new AttributeDefinition<int?>(10160);
		public static AttributeDefinition<bool?> OnlineStatus = new AttributeDefinition<bool?>(10350);
		public static AttributeDefinition<ArchetypeID[]> OpenProductsInstead = new AttributeDefinition<ArchetypeID[]>(10970);
		public static AttributeDefinition<int?> Orientation = new AttributeDefinition<int?>(1100090);
		public static AttributeDefinition<WrappedID> Parent = new AttributeDefinition<WrappedID>(10170);
		public static AttributeDefinition<string> ParentEmail = new AttributeDefinition<string>(10315);
		public static AttributeDefinition<int?> PauseClock = new AttributeDefinition<int?>(10550);
		public static AttributeDefinition<string> PlatformImage = new AttributeDefinition<string>(1100130);
		public static AttributeDefinition<int?> PlayerNumber = new AttributeDefinition<int?>(10530);
		public static AttributeDefinition<int?> Points = new AttributeDefinition<int?>(1100100);
		public static AttributeDefinition<string[]> PreviousCollectionIDs = new AttributeDefinition<string[]>(10370);
		public static AttributeDefinition<IAttribute<int?>[]> Price = new AttributeDefinition<IAttribute<int?>[]>(77381929);
		public static AttributeDefinition<Dictionary<ArchetypeID,int>> ProductPrice = new AttributeDefinition<Dictionary<ArchetypeID,int>>(1164969402);
		public static AttributeDefinition<int?> ProductSortOrder = new AttributeDefinition<int?>(10500);
		public static AttributeDefinition<ProductTypes?> ProductType = new AttributeDefinition<ProductTypes?>(10540);
		public static AttributeDefinition<string> ProductURL = new AttributeDefinition<string>(10520);
		public static AttributeDefinition<bool?> Purchaseable = new AttributeDefinition<bool?>(10490);
		public static AttributeDefinition<int?> RealCurrency = new AttributeDefinition<int?>(2012906479);
		public static AttributeDefinition<string> Region = new AttributeDefinition<string>(10305);
		public static AttributeDefinition<bool?> Resigned = new AttributeDefinition<bool?>(1100150);
		public static AttributeDefinition<RewardDefinition[]> Rewards = new AttributeDefinition<RewardDefinition[]>(10630);
		public static AttributeDefinition<string> Role = new AttributeDefinition<string>(10485);
		public static AttributeDefinition<Rules[]> RuleList = new AttributeDefinition<Rules[]>(1100200);
		public static AttributeDefinition<bool?> RunOnce = new AttributeDefinition<bool?>(10100);
		public static AttributeDefinition<ScenarioID> ScenID = new AttributeDefinition<ScenarioID>(10180);
		public static AttributeDefinition<string> ScreenName = new AttributeDefinition<string>(10360);
		public static AttributeDefinition<string> ScreenNameID = new AttributeDefinition<string>(10361);
		public static AttributeDefinition<int?> SetNumber = new AttributeDefinition<int?>(10190);
		public static AttributeDefinition<int?> SlotPosition = new AttributeDefinition<int?>(10920);
		public static AttributeDefinition<bool?> SniffingEnabled = new AttributeDefinition<bool?>(10450);
		public static AttributeDefinition<string> StoreRegion = new AttributeDefinition<string>(10900);
		public static AttributeDefinition<int?> TempInt = new AttributeDefinition<int?>(10600);
		public static AttributeDefinition<EntityID> TempTarget = new AttributeDefinition<EntityID>(10590);
		public static AttributeDefinition<EntityID[]> TempTargetList = new AttributeDefinition<EntityID[]>(10610);
		public static AttributeDefinition<int?> ThemeDeckVersion = new AttributeDefinition<int?>(10790);
		/// <summary>
		/// A negative key is valid. The int switch in _Lookup has a matching negative case, and
		/// nothing here requires keys to be positive.
		/// </summary>
		public static AttributeDefinition<int?> TicketCurrency = new AttributeDefinition<int?>(-605044899);
		public static AttributeDefinition<NamedTimer[]> Timers = new AttributeDefinition<NamedTimer[]>(10950);
		public static AttributeDefinition<int?> TurnsRemaining = new AttributeDefinition<int?>(1100120);
		public static AttributeDefinition<Dictionary<int, ArchetypeID[]>> UnlockMap = new AttributeDefinition<Dictionary<int, ArchetypeID[]>>(10850);
		public static AttributeDefinition<string[]> ValidatedFor = new AttributeDefinition<string[]>(10860);
		public static AttributeDefinition<int?> VirtualCurrency = new AttributeDefinition<int?>(-706482148);
		public static AttributeDefinition<AccountID> CurrentTurnPlayer = new AttributeDefinition<AccountID>(1100110);
		public static AttributeDefinition<bool?> UsedExpansionRuleThisTurn = new AttributeDefinition<bool?>(1100220);
		/// <summary>
		/// Must stay below every definition field. C# runs static field initializers in textual
		/// order, and creating _Lookup runs its list initializer, which reads each field. If this
		/// line moved above a field, that field would still be null when copied into the array, and
		/// enumeration would yield null for it even after the field is set.
		/// </summary>
		public static IAttributeDefinitions Definitions = new _Lookup();
		
		/// <summary>
		/// Answers key, type and name queries over the definitions above, holding no copies of them
		/// except the list array used for enumeration. Key lookup is a switch, type lookup builds
		/// on key lookup, and name lookup scans the static fields by reflection. All three views
		/// must be kept in step when attributes are added or removed.
		/// </summary>
		private class _Lookup : IAttributeDefinitions, IEnumerable<IAttributeDefinition> {
			/// <summary>
			/// Captures the field references once, when the instance is created. The fields are
			/// public and not readonly, so if one is reassigned later, enumeration still yields the
			/// old instance while the indexer and GetName see the new one. The order here is the
			/// order enumeration produces.
			/// </summary>
			private readonly IAttributeDefinition[] list = new IAttributeDefinition[] {
			ZenAttributes.AccountCreatedOn, ZenAttributes.AccountGuildID, ZenAttributes.AccountLastLogoutTime, ZenAttributes.AccountLevel, ZenAttributes.AccountLevelXP, ZenAttributes.AccountPreviousLevelXP, ZenAttributes.AccountSettings, ZenAttributes.AccountXP, ZenAttributes.AdditionalSearchTokens, ZenAttributes.Address, ZenAttributes.Administrator, ZenAttributes.ArchID, ZenAttributes.AvailableOnDate, ZenAttributes.Banned, ZenAttributes.Birthdate, ZenAttributes.Campaign, ZenAttributes.CanTrade, ZenAttributes.CannotCloneDeck, ZenAttributes.CannotDeleteDeck, ZenAttributes.CannotEditDeck, ZenAttributes.CannotRenameDeck, ZenAttributes.CardImage, ZenAttributes.CardNumber, ZenAttributes.CardType, ZenAttributes.CardVersion, ZenAttributes.Catalog, ZenAttributes.CatalogID, ZenAttributes.ChallengeProgress, ZenAttributes.ClientStartsMission, ZenAttributes.Color, ZenAttributes.ColorList, ZenAttributes.CompletionRequirements, ZenAttributes.ControllingPlayer, ZenAttributes.Coordinates, ZenAttributes.CountryCode, ZenAttributes.CurrentDailyQuests, ZenAttributes.CustomNumber, ZenAttributes.DeckArchetypeList, ZenAttributes.DeckDefinitionID, ZenAttributes.DeckEntryID, ZenAttributes.DeckName, ZenAttributes.DeckTags, ZenAttributes.DeckUnlockType, ZenAttributes.DeckVersion, ZenAttributes.DedicationType, ZenAttributes.DeliverableType, ZenAttributes.Description, ZenAttributes.DisplayArchetype, ZenAttributes.Elo, ZenAttributes.Email, ZenAttributes.EntryPacks, ZenAttributes.EntryRequirements, ZenAttributes.EulaVersion, ZenAttributes.ExpansionOnly, ZenAttributes.FavorTokens, ZenAttributes.FriendList, ZenAttributes.FullName, ZenAttributes.Gender, ZenAttributes.GiftTokens, ZenAttributes.GroupWithProduct, ZenAttributes.GuestAccount, ZenAttributes.GuildMessage, ZenAttributes.HasChoices, ZenAttributes.PavilionPlayerOrientation, ZenAttributes.PavilionsRemaining, ZenAttributes.HasPlatform, ZenAttributes.Hidden, ZenAttributes.IPAddress, ZenAttributes.ImageURL, ZenAttributes.InPlay, ZenAttributes.IsBase, ZenAttributes.IsDeleted, ZenAttributes.IsNPC, ZenAttributes.IsTradable, ZenAttributes.IsTutorial, ZenAttributes.Language, ZenAttributes.LastCollectionLossTime, ZenAttributes.LastDailyQuestAwardTime, ZenAttributes.LastValidatedDate, ZenAttributes.Level, ZenAttributes.LocalAddress, ZenAttributes.MaximumNumberOfPurchases, ZenAttributes.MinPlayers, ZenAttributes.ModifiesAttributes, ZenAttributes.Mute, ZenAttributes.MuteLevel, ZenAttributes.Name, ZenAttributes.NoNameChange, ZenAttributes.NumberOfCardsInBooster, ZenAttributes.NumberOfGames, ZenAttributes.NumberOfGamesLost, ZenAttributes.OnlineStatus, ZenAttributes.OpenProductsInstead, ZenAttributes.Orientation, ZenAttributes.Parent, ZenAttributes.ParentEmail, ZenAttributes.PauseClock, ZenAttributes.PlatformImage, ZenAttributes.PlayerNumber, ZenAttributes.Points, ZenAttributes.PreviousCollectionIDs, ZenAttributes.Price, ZenAttributes.ProductPrice, ZenAttributes.ProductSortOrder, ZenAttributes.ProductType, ZenAttributes.ProductURL, ZenAttributes.Purchaseable, ZenAttributes.RealCurrency, ZenAttributes.Region, ZenAttributes.Resigned, ZenAttributes.Rewards, ZenAttributes.Role, ZenAttributes.RuleList, ZenAttributes.RunOnce, ZenAttributes.ScenID, ZenAttributes.ScreenName, ZenAttributes.ScreenNameID, ZenAttributes.SetNumber, ZenAttributes.SlotPosition, ZenAttributes.SniffingEnabled, ZenAttributes.SoliID, ZenAttributes.StoreRegion, ZenAttributes.TempInt, ZenAttributes.TempTarget, ZenAttributes.TempTargetList, ZenAttributes.ThemeDeckVersion, ZenAttributes.TicketCurrency, ZenAttributes.Timers, ZenAttributes.TurnsRemaining, ZenAttributes.UnlockMap, ZenAttributes.ValidatedFor, ZenAttributes.VirtualCurrency, ZenAttributes.CurrentTurnPlayer, ZenAttributes.UsedExpansionRuleThisTurn
			};
			
			/// <summary>
			/// Has no body because list is set by its field initializer, which runs before any
			/// constructor body. ZenAttributes creates one instance, for Definitions.
			/// </summary>
			public _Lookup() {
			}
			
			/// <summary>
			/// Maps a raw key to its definition through a switch instead of searching list. For
			/// example, this[10390] returns AccountXP and this[1100160] returns Elo. A key that
			/// matches no case, such as 12345, falls through and yields null rather than throwing.
			/// </summary>
			public IAttributeDefinition this[int key] {
				get {
					// The compiler rejects duplicate case labels, so no two cases can share a key.
					// It does not check that a case returns the field built with that same number,
					// so the number in each case and in the matching field's constructor must be
					// kept equal by hand.
					switch (key) {
					case 10487: // AccountCreatedOn
						return AccountCreatedOn;
					case 10430: // AccountGuildID
						return AccountGuildID;
					case 10380: // AccountLastLogoutTime
						return AccountLastLogoutTime;
					case 10420: // AccountLevel
						return AccountLevel;
					case 10400: // AccountLevelXP
						return AccountLevelXP;
					case 10410: // AccountPreviousLevelXP
						return AccountPreviousLevelXP;
					case 10230: // AccountSettings
						return AccountSettings;
					case 10390: // AccountXP
						return AccountXP;
					case 10921: // AdditionalSearchTokens
						return AdditionalSearchTokens;
					case 10231: // Address
						return Address;
					case 10240: // Administrator
						return Administrator;
					case 10000: // ArchID
						return ArchID;
					case 10560: // AvailableOnDate
						return AvailableOnDate;
					case 10250: // Banned
						return Banned;
					case 10290: // Birthdate
						return Birthdate;
					case 10010: // Campaign
						return Campaign;
					case 10260: // CanTrade
						return CanTrade;
					case 10940: // CannotCloneDeck
						return CannotCloneDeck;
					case 10750: // CannotDeleteDeck
						return CannotDeleteDeck;
					case 10760: // CannotEditDeck
						return CannotEditDeck;
					case 10930: // CannotRenameDeck
						return CannotRenameDeck;
					case 10020: // CardImage
						return CardImage;
					case 10030: // CardNumber
						return CardNumber;
					case 1100000: // CardType
						return CardType;
					case 10035: // CardVersion
						return CardVersion;
					case 10280: // Catalog
						return Catalog;
					case 10570: // CatalogID
						return CatalogID;
					case 1100140: // ChallengeProgress
						return ChallengeProgress;
					case 10440: // ClientStartsMission
						return ClientStartsMission;
					case 1100010: // Color
						return Color;
					case 1100020: // ColorList
						return ColorList;
					case 10040: // CompletionRequirements
						return CompletionRequirements;
					case 1100040: // ControllingPlayer
						return ControllingPlayer;
					case 1100030: // Coordinates
						return Coordinates;
					case 10300: // CountryCode
						return CountryCode;
					case 400540: // CurrentDailyQuests
						return CurrentDailyQuests;
					case 10050: // CustomNumber
						return CustomNumber;
					case 10830: // DeckArchetypeList
						return DeckArchetypeList;
					case 10820: // DeckDefinitionID
						return DeckDefinitionID;
					case 10770: // DeckEntryID
						return DeckEntryID;
					case 10800: // DeckName
						return DeckName;
					case 10910: // DeckTags
						return DeckTags;
					case 10810: // DeckUnlockType
						return DeckUnlockType;
					case 10780: // DeckVersion
						return DeckVersion;
					case 1100050: // DedicationType
						return DedicationType;
					case 10700: // DeliverableType
						return DeliverableType;
					case 10060: // Description
						return Description;
					case 10070: // DisplayArchetype
						return DisplayArchetype;
					case 1100160: // Elo
						return Elo;
					case 10310: // Email
						return Email;
					case 10740: // EntryPacks
						return EntryPacks;
					case 10080: // EntryRequirements
						return EntryRequirements;
					case 10480: // EulaVersion
						return EulaVersion;
					case 1100210: // ExpansionOnly
						return ExpansionOnly;
					case 1100060: // FavorTokens
						return FavorTokens;
					case 10320: // FriendList
						return FriendList;
					case 10321: // FullName
						return FullName;
					case 10220: // Gender
						return Gender;
					case 1100190: // GiftTokens
						return GiftTokens;
					case 10960: // GroupWithProduct
						return GroupWithProduct;
					case 200005: // GuestAccount
						return GuestAccount;
					case 10880: // GuildMessage
						return GuildMessage;
					case 10980: // HasChoices
						return HasChoices;
					case 1100170: // PavilionPlayerOrientation
						return PavilionPlayerOrientation;
					case 1100180: // PavilionsRemaining
						return PavilionsRemaining;
					case 1100070: // HasPlatform
						return HasPlatform;
					case 10090: // Hidden
						return Hidden;
					case 10460: // IPAddress
						return IPAddress;
					case 10510: // ImageURL
						return ImageURL;
					case 10110: // InPlay
						return InPlay;
					case 10120: // IsBase
						return IsBase;
					case 10130: // IsDeleted
						return IsDeleted;
					case 10620: // IsNPC
						return IsNPC;
					case 10640: // IsTradable
						return IsTradable;
					case 10720: // IsTutorial
						return IsTutorial;
					case 10486: // Language
						return Language;
					case 10470: // LastCollectionLossTime
						return LastCollectionLossTime;
					case 400550: // LastDailyQuestAwardTime
						return LastDailyQuestAwardTime;
					case 10870: // LastValidatedDate
						return LastValidatedDate;
					case 10330: // Level
						return Level;
					case 10340: // LocalAddress
						return LocalAddress;
					case 10580: // MaximumNumberOfPurchases
						return MaximumNumberOfPurchases;
					case 1100080: // MinPlayers
						return MinPlayers;
					case 10210: // SoliID
						return SoliID;
					case 10710: // ModifiesAttributes
						return ModifiesAttributes;
					case 10270: // Mute
						return Mute;
					case 10275: // MuteLevel
						return MuteLevel;
					case 10140: // Name
						return Name;
					case 10840: // NoNameChange
						return NoNameChange;
					case 10200: // NumberOfCardsInBooster
						return NumberOfCardsInBooster;
					case 10150: // NumberOfGames
						return NumberOfGames;
					case 10160: // NumberOfGamesLost
						return NumberOfGamesLost;
					case 10350: // OnlineStatus
						return OnlineStatus;
					case 10970: // OpenProductsInstead
						return OpenProductsInstead;
					case 1100090: // Orientation
						return Orientation;
					case 10170: // Parent
						return Parent;
					case 10315: // ParentEmail
						return ParentEmail;
					case 10550: // PauseClock
						return PauseClock;
					case 1100130: // PlatformImage
						return PlatformImage;
					case 10530: // PlayerNumber
						return PlayerNumber;
					case 1100100: // Points
						return Points;
					case 10370: // PreviousCollectionIDs
						return PreviousCollectionIDs;
					case 77381929: // Price
						return Price;
					case 1164969402: // ProductPrice
						return ProductPrice;
					case 10500: // ProductSortOrder
						return ProductSortOrder;
					case 10540: // ProductType
						return ProductType;
					case 10520: // ProductURL
						return ProductURL;
					case 10490: // Purchaseable
						return Purchaseable;
					case 2012906479: // RealCurrency
						return RealCurrency;
					case 10305: // Region
						return Region;
					case 1100150: // Resigned
						return Resigned;
					case 10630: // Rewards
						return Rewards;
					case 10485: // Role
						return Role;
					case 1100200: // RuleList
						return RuleList;
					case 10100: // RunOnce
						return RunOnce;
					case 10180: // ScenID
						return ScenID;
					case 10360: // ScreenName
						return ScreenName;
					case 10361: // ScreenNameID
						return ScreenNameID;
					case 10190: // SetNumber
						return SetNumber;
					case 10920: // SlotPosition
						return SlotPosition;
					case 10450: // SniffingEnabled
						return SniffingEnabled;
					case 10900: // StoreRegion
						return StoreRegion;
					case 10600: // TempInt
						return TempInt;
					case 10590: // TempTarget
						return TempTarget;
					case 10610: // TempTargetList
						return TempTargetList;
					case 10790: // ThemeDeckVersion
						return ThemeDeckVersion;
					case -605044899: // TicketCurrency
						return TicketCurrency;
					case 10950: // Timers
						return Timers;
					case 1100120: // TurnsRemaining
						return TurnsRemaining;
					case 10850: // UnlockMap
						return UnlockMap;
					case 10860: // ValidatedFor
						return ValidatedFor;
					case -706482148: // VirtualCurrency
						return VirtualCurrency;
					case 1100110: // CurrentTurnPlayer
						return CurrentTurnPlayer;
					case 1100220: // UsedExpansionRuleThisTurn
						return UsedExpansionRuleThisTurn;
					}
					// Reached for any key with no case. Callers must handle null, and
					// GetAttributeType below does so by logging and substituting object.
					return null;
				}
			}
			
			/// <summary>
			/// Resolves the key through the indexer and reports the definition's ValueType. Unknown
			/// keys do not throw: for 12345 it logs "Unknown attribute 12345" through Unity's
			/// console and returns typeof(object), so callers get object rather than null for a key
			/// it does not know.
			/// </summary>
			public Type GetAttributeType(int key) {
				var definition = this[key];
				// A null from the indexer is the only signal of an unknown key; the indexer itself
				// never logs, so this warning is the one place the miss becomes visible.
				if(definition == null) {
					UnityEngine.Debug.LogWarning("Unknown attribute " + key);
					// Returning object keeps null from being passed on. It also means an unknown
					// key looks the same as a definition whose ValueType is object, unless the
					// caller checks the indexer for null itself.
					return typeof(object);
				}
				// Comes from the definition instance, so for key 10390 it is whatever the
				// AttributeDefinition<int?> stored in AccountXP reports.
				return definition.ValueType;
			}
			/// <summary>
			/// Finds a definition's field name by reflection rather than through the switch. It
			/// walks the public static fields of ZenAttributes, which include Definitions itself,
			/// and returns the name of the first field whose current value is the same object. For
			/// example, GetName(ZenAttributes.Elo) yields "Elo". An instance that no field holds
			/// yields null. Each call reflects over all the fields again, so its cost grows with
			/// their number.
			/// </summary>
			public string GetName(IAttributeDefinition definition) {
				string result = null;
				// The binding flags limit the scan to public static fields, so a definition held
				// in a private or instance field would never be named. Every definition field in
				// this class is public static.
				foreach(var field in typeof(ZenAttributes).GetFields(BindingFlags.Public | BindingFlags.Static)) {
					// Uses reference equality, not Equals. A separate AttributeDefinition built
					// with the same key and type does not match; only the exact instance stored in
					// a field does.
					if(object.ReferenceEquals(field.GetValue(null), definition)) {
						result = field.Name;
						// Stops at the first match. If two fields ever held the same instance, the
						// returned name would depend on the order in which reflection reports the
						// fields, which is not fixed.
						break;
					}
				}
				return result;
			}
			/// <summary>
			/// Explicit implementation, so it is reached only through an
			/// IEnumerable&lt;IAttributeDefinition&gt; reference. The array is cast to the generic
			/// interface because an array's own GetEnumerator returns the non-generic IEnumerator.
			/// Items come out in list order.
			/// </summary>
			IEnumerator<IAttributeDefinition> IEnumerable<IAttributeDefinition>.GetEnumerator() {
				return ((IEnumerable<IAttributeDefinition>)list).GetEnumerator();
			}
			
			/// <summary>
			/// Non-generic form used by foreach over a plain IEnumerable. It walks the same array
			/// in the same order as the generic enumerator, yielding items typed as object.
			/// </summary>
			IEnumerator IEnumerable.GetEnumerator() {
				return list.GetEnumerator();
			}
		}
	}
}
