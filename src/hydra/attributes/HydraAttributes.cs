/*
 * Builds one registry of typed attribute definitions. Each static field pairs a value type, given
 * as the generic argument of AttributeDefinition, with the integer passed to its constructor. The
 * static constructor gathers fields by reflection: first the public static fields of
 * CoreAttributes, then those of this class. It joins the two sequences, hands them to
 * FieldsToAttributeDefinitions and stores the result in Definitions. Because the class has an
 * explicit static constructor, the first access to any static member, such as HydraCost or Name,
 * runs every field initializer in textual order and then that constructor, so outside code only
 * ever sees Definitions after it is assigned.
 */
using System.Collections.Generic;
using System.Linq;
using solnerex.core.achievements;
using hydra.campaign.messages.incoming;
using hydra.enums;
using solnerex.core.progression;
using solnerex.core.deck;
using solnerex.core.tournament;
using solnerex.core.attributes;
using solnerex.core.localization;
using solnerex.core.guild;
using solnerex.core.match;
using solnerex.core.archetypes;
using solnerex.core.wargServer;
using solnerex.core.account;
using cardinal.attributes;
using solnerex.core.timers;
using cardinal.src.match.combat;
using cardinal.src.profile;
using cardinal.src.account;
using cardinal.src.cardProgression;
using cardinal.src.commerce.permits;
using cardinal.src.archetypes.cardChanges;
using cardinal.src.ranked.messages;
using cardinal.src.stories.messages;
using cardinal.src.stories.messages.incoming;
using cardinal.src.stories.data;
using game.src.match.history.serialization;
using cardinal.cards.data;
using solnerex.core.products;

namespace hydra.attributes
{
  /// <summary>
  /// Being static, the class cannot be instantiated or inherited, and all of its state is set
  /// during type initialization. If any field initializer or FieldsToAttributeDefinitions throws,
  /// the type stays unusable, and every later access to any member throws
  /// TypeInitializationException.
  /// </summary>
  public static class HydraAttributes
  {
    /// <summary>
    /// Readonly, so the static constructor is the only place that can assign it. Its declared type
    /// is the interface, so callers depend on IAttributeDefinitions and not on the concrete
    /// FieldsToAttributeDefinitions built there.
    /// </summary>
    public static readonly IAttributeDefinitions Definitions;

    /// <summary>
    /// Forwards to CoreAttributes, so HydraAttributes.Name returns whatever CoreAttributes.Name
    /// returns rather than a second definition with its own integer. Reading it also triggers this
    /// class's type initializer, since it is a static member here.
    /// </summary>
    public static AttributeDefinition<LocalizableText> Name
    {
      get { return CoreAttributes.Name; }
    }

    /// <summary>
    /// Forwards in the same way as Name. Turning it into a field that holds the same object would
    /// make the scan of this class collect it too, beside any copy gathered from CoreAttributes.
    /// </summary>
    public static AttributeDefinition<RewardDefinition[]> Rewards
    {
      get { return CoreAttributes.Rewards; }
    }

    /// <summary>
    /// Fields from here on are static and not readonly. Their initializers run before the static
    /// constructor body, so the reflection scan there finds each constructed definition object and
    /// not null. The generic argument fixes the value type tied to the definition, here
    /// AchievementID.
    /// </summary>
    public static AttributeDefinition<AchievementID> ActiveTitle = new AttributeDefinition<AchievementID>(1000100);

    /// <summary>
    /// Flags in this class are typed bool? rather than bool, so the value type admits null as a
    /// third state beside true and false, which a plain bool could not carry.
    /// </summary>
    public static AttributeDefinition<bool?> AdvancedTitle = new AttributeDefinition<bool?>(1000112);

    public static AttributeDefinition<ScenarioID> ActiveCharacter = new AttributeDefinition<ScenarioID>(1000101);

    /// <summary>
    /// Counts and scores use int?, so null and 0 are distinct values: a count of 0 is a real
    /// number, while null is also a legal value of the type.
    /// </summary>
    public static AttributeDefinition<int?> ActivationsNeeded = new AttributeDefinition<int?>(1000110);

    /// <summary>
    /// The field and its element type share the name AchievementTags. C# resolves the name in the
    /// type argument as the type, because type positions ignore fields. In an expression inside
    /// this class, a bare AchievementTags binds to this field, so the enum type must be qualified
    /// there.
    /// </summary>
    public static AttributeDefinition<AchievementTags[]> AchievementTags = new AttributeDefinition<AchievementTags[]>(1000120);

    public static AttributeDefinition<LocalizableText> AssociatedTitle = new AttributeDefinition<LocalizableText>(1000102);

    /// <summary>
    /// An array type, so one definition carries a whole list of PlayerCharacter values. C# arrays
    /// have fixed length, so adding an entry means building a new array, and an empty array and
    /// null are different values.
    /// </summary>
    public static AttributeDefinition<PlayerCharacter[]> PlayerCharacters = new AttributeDefinition<PlayerCharacter[]>(1000103);

    /// <summary>
    /// Races? wraps an enum in Nullable. C# enums accept any value of their underlying type, so a
    /// stored value may be null, a named member, or a number with no named member.
    /// </summary>
    public static AttributeDefinition<Races?> PlayerRace = new AttributeDefinition<Races?>(1000104);

    public static AttributeDefinition<GeneralStat[]> GeneralStatStorage = new AttributeDefinition<GeneralStat[]>(1000105);

    public static AttributeDefinition<int?> LifetimeRankedWins = new AttributeDefinition<int?>(1000106);

    public static AttributeDefinition<int?> LifetimeArenaWins = new AttributeDefinition<int?>(1000107);

    /// <summary>
    /// BestRankedRanks and BestArenaRanks are int[] rather than int?, so each holds a sequence of
    /// integers. A reader must handle an empty array separately from null.
    /// </summary>
    public static AttributeDefinition<int[]> BestRankedRanks = new AttributeDefinition<int[]>(1000108);

    public static AttributeDefinition<int[]> BestArenaRanks = new AttributeDefinition<int[]>(1000109);

    /// <summary>
    /// AbilityEffects[] holds many enum values under one definition. Duplicates are allowed in an
    /// array, unlike in a dictionary key set.
    /// </summary>
    public static AttributeDefinition<AbilityEffects[]> AbilityEffectList = new AttributeDefinition<AbilityEffects[]>(105090);

    /// <summary>
    /// HydraMandatoryDeck and HydraReplayDeck are two separate DeckID definitions, so setting one
    /// leaves the other unchanged.
    /// </summary>
    public static AttributeDefinition<DeckID> HydraMandatoryDeck = new AttributeDefinition<DeckID>(103371);

    public static AttributeDefinition<DeckID> HydraReplayDeck = new AttributeDefinition<DeckID>(103372);

    /// <summary>
    /// First member of a stat group whose pattern recurs for Adventure, Unranked, RankedPvP,
    /// LegendPvP and Chaos below: an int? ELO score, int? game count and game wins, a long? last
    /// played time and an int? win/lose streak. This AdventurePvE group has no last opponent
    /// definition, while each of the others has one typed AccountID.
    /// </summary>
    public static AttributeDefinition<int?> AdventurePvEELOScore = new AttributeDefinition<int?>(401676);

    public static AttributeDefinition<int?> AdventurePvEGameCount = new AttributeDefinition<int?>(401677);

    public static AttributeDefinition<int?> AdventurePvEGameWins = new AttributeDefinition<int?>(401678);

    /// <summary>
    /// Times here are long?, an integer and not a DateTime, so any conversion to a date happens in
    /// the code that reads the value. Most time-like definitions in this class follow this, but
    /// OpenableOnDate near the end uses WargTime? instead.
    /// </summary>
    public static AttributeDefinition<long?> AdventurePvELastPlayedTime = new AttributeDefinition<long?>(401679);

    /// <summary>
    /// AdventurePvETier and AdventurePvPTier share the ArenaTiers? type, so a value read from one
    /// can be stored in the other without conversion.
    /// </summary>
    public static AttributeDefinition<ArenaTiers?> AdventurePvETier = new AttributeDefinition<ArenaTiers?>(401691);

    public static AttributeDefinition<ArenaTiers?> AdventurePvPTier = new AttributeDefinition<ArenaTiers?>(401692);

    public static AttributeDefinition<int?> AdventurePvEWinLoseStreak = new AttributeDefinition<int?>(401680);

    /// <summary>
    /// OrigDeckDefinition and ShadowFor both hold a single DeckID. Nothing in this class links the
    /// two values to each other.
    /// </summary>
    public static AttributeDefinition<DeckID> OrigDeckDefinition = new AttributeDefinition<DeckID>(105083);

    public static AttributeDefinition<DeckID> ShadowFor = new AttributeDefinition<DeckID>(105082);

    /// <summary>
    /// GroupWithProduct holds one ArchetypeID, while OpenProductsInstead beside it holds an array.
    /// The generic argument alone decides single versus many.
    /// </summary>
    public static AttributeDefinition<ArchetypeID> GroupWithProduct = new AttributeDefinition<ArchetypeID>(10960);

    public static AttributeDefinition<ArchetypeID[]> OpenProductsInstead = new AttributeDefinition<ArchetypeID[]>(10970);

    public static AttributeDefinition<int?> HydraNodeCount = new AttributeDefinition<int?>(103721);

    /// <summary>
    /// HydraLeftLaneSizeMod and HydraRightLaneSizeMod are independent int? definitions, and
    /// HydraLaneWidth further down is a third. No code in this class combines them.
    /// </summary>
    public static AttributeDefinition<int?> HydraLeftLaneSizeMod = new AttributeDefinition<int?>(105052);

    public static AttributeDefinition<int?> HydraRightLaneSizeMod = new AttributeDefinition<int?>(105053);

    public static AttributeDefinition<LocalizableText> HydraScenarioRules = new AttributeDefinition<LocalizableText>(105051);

    public static AttributeDefinition<GuildID> AccountGuildID = new AttributeDefinition<GuildID>(10430);

    public static AttributeDefinition<long?> AccountLastLogoutTime = new AttributeDefinition<long?>(10380);

    /// <summary>
    /// AccountLevel, AccountLevelXP, AccountPreviousLevelXP and AccountXP are four separate int?
    /// definitions. This class derives none of them from another, so updating one does not update
    /// the rest.
    /// </summary>
    public static AttributeDefinition<int?> AccountLevel = new AttributeDefinition<int?>(10420);

    public static AttributeDefinition<int?> AccountLevelXP = new AttributeDefinition<int?>(10400);

    public static AttributeDefinition<int?> AccountPreviousLevelXP = new AttributeDefinition<int?>(10410);

    /// <summary>
    /// The whole map is one attribute value, with int keys and int values. A key can appear only
    /// once, since Dictionary throws on a second Add of an existing key and replaces the value on
    /// an indexer set.
    /// </summary>
    public static AttributeDefinition<Dictionary<int, int>> AccountSettings = new AttributeDefinition<Dictionary<int, int>>(10230);

    public static AttributeDefinition<int?> AccountXP = new AttributeDefinition<int?>(10390);

    public static AttributeDefinition<LocalizableText> AdditionalSearchTokens = new AttributeDefinition<LocalizableText>(10921);

    public static AttributeDefinition<bool?> IsFullyProgressedCard = new AttributeDefinition<bool?>(103291);

    public static AttributeDefinition<bool?> Administrator = new AttributeDefinition<bool?>(10240);

    /// <summary>
    /// The unlock definitions from here through AIExpertUnlock are independent bool? flags.
    /// TitleUnlocked among them is long?, not bool?, so it is not read as a flag.
    /// </summary>
    public static AttributeDefinition<bool?> LandingFullUnlock = new AttributeDefinition<bool?>(401681);

    public static AttributeDefinition<bool?> LandingSceneUnlock = new AttributeDefinition<bool?>(401690);

    public static AttributeDefinition<bool?> QuestUnlock = new AttributeDefinition<bool?>(401682);

    public static AttributeDefinition<bool?> BattleUnlock = new AttributeDefinition<bool?>(401683);

    public static AttributeDefinition<bool?> SoloArenaUnlock = new AttributeDefinition<bool?>(401684);

    public static AttributeDefinition<bool?> VersusArenaUnlock = new AttributeDefinition<bool?>(401685);

    public static AttributeDefinition<bool?> GlossaryUnlocked = new AttributeDefinition<bool?>(401686);

    public static AttributeDefinition<long?> TitleUnlocked = new AttributeDefinition<long?>(401687);

    public static AttributeDefinition<bool?> AIAdeptUnlock = new AttributeDefinition<bool?>(401688);

    public static AttributeDefinition<bool?> AIExpertUnlock = new AttributeDefinition<bool?>(401689);

    public static AttributeDefinition<int?> AdventureELOScore = new AttributeDefinition<int?>(103730);

    public static AttributeDefinition<int?> AdventureGameCount = new AttributeDefinition<int?>(103750);

    public static AttributeDefinition<int?> AdventureGameWins = new AttributeDefinition<int?>(103760);

    public static AttributeDefinition<AccountID> AdventureLastOpponentID = new AttributeDefinition<AccountID>(103740);

    public static AttributeDefinition<long?> AdventureLastPlayedTime = new AttributeDefinition<long?>(103770);

    public static AttributeDefinition<int?> AdventureModeDeckDifficulty = new AttributeDefinition<int?>(104460);

    /// <summary>
    /// Typed string[] rather than an ID array, so entries are plain text and no ID type checks
    /// them.
    /// </summary>
    public static AttributeDefinition<string[]> AdventureModeDeckOkAvatars = new AttributeDefinition<string[]>(104440);

    public static AttributeDefinition<int?> AdventureWinLoseStreak = new AttributeDefinition<int?>(103780);

    /// <summary>
    /// ID-typed definitions such as this ArchetypeID, and likewise ScenarioID, DeckID, AccountID
    /// and EntityID, are never wrapped in Nullable in this class. Enum-typed ones are wrapped, so
    /// whether an ID-typed value can be empty depends on the ID type itself.
    /// </summary>
    public static AttributeDefinition<ArchetypeID> ArchID = new AttributeDefinition<ArchetypeID>(10000);

    /// <summary>
    /// AvailableOnDate is long?, HydraAvailableAfterIntervalIndex below is an int? index, and
    /// HydraAvailableAfterCampaignNode further on is int[], so these three use three different
    /// value types.
    /// </summary>
    public static AttributeDefinition<long?> AvailableOnDate = new AttributeDefinition<long?>(10560);

    public static AttributeDefinition<int?> HydraAvailableAfterIntervalIndex = new AttributeDefinition<int?>(105120);

    public static AttributeDefinition<bool?> Banned = new AttributeDefinition<bool?>(10250);

    public static AttributeDefinition<string> ContainerType = new AttributeDefinition<string>(105084);

    public static AttributeDefinition<string> Birthdate = new AttributeDefinition<string>(10290);

    public static AttributeDefinition<ScenarioID> Campaign = new AttributeDefinition<ScenarioID>(10010);

    public static AttributeDefinition<bool?> CanTrade = new AttributeDefinition<bool?>(10260);

    /// <summary>
    /// CannotChangeAvatar and the four Cannot…Deck flags that follow are five separate bool?
    /// definitions. None of them implies another within this class.
    /// </summary>
    public static AttributeDefinition<bool?> CannotChangeAvatar = new AttributeDefinition<bool?>(103631);

    public static AttributeDefinition<bool?> CannotCloneDeck = new AttributeDefinition<bool?>(10940);

    public static AttributeDefinition<bool?> CannotDeleteDeck = new AttributeDefinition<bool?>(10750);

    public static AttributeDefinition<bool?> CannotEditDeck = new AttributeDefinition<bool?>(10760);

    public static AttributeDefinition<bool?> CannotRenameDeck = new AttributeDefinition<bool?>(10930);

    /// <summary>
    /// object[] leaves the element type open, so the value can mix any objects and each element
    /// must be tested or cast when read. CompletionRequirements, EntryRequirements,
    /// ModifiesAttributes, HydraAIFlags and DynamicCounts share this type.
    /// </summary>
    public static AttributeDefinition<object[]> CannotBeDamagedByFilters = new AttributeDefinition<object[]>(103310);

    public static AttributeDefinition<string> CardImage = new AttributeDefinition<string>(10020);

    public static AttributeDefinition<int?> CardNumber = new AttributeDefinition<int?>(10030);

    /// <summary>
    /// Holds one SerializableCardProgressionOffer, not an array. CardProgressionUpgrades beside it
    /// is an array of ArchetypeID.
    /// </summary>
    public static AttributeDefinition<SerializableCardProgressionOffer> CardProgressionOffers = new AttributeDefinition<SerializableCardProgressionOffer>(103300);

    public static AttributeDefinition<ArchetypeID[]> CardProgressionUpgrades = new AttributeDefinition<ArchetypeID[]>(103290);

    public static AttributeDefinition<bool?> Catalog = new AttributeDefinition<bool?>(10280);

    public static AttributeDefinition<string> CatalogID = new AttributeDefinition<string>(10570);

    public static AttributeDefinition<bool?> ClientStartsMission = new AttributeDefinition<bool?>(10440);

    public static AttributeDefinition<object[]> CompletionRequirements = new AttributeDefinition<object[]>(10040);

    public static AttributeDefinition<bool?> ConquestModeInDraft = new AttributeDefinition<bool?>(103790);

    public static AttributeDefinition<string> CountryCode = new AttributeDefinition<string>(10300);

    public static AttributeDefinition<CraftingPermitInfo[]> CraftingPermitFor = new AttributeDefinition<CraftingPermitInfo[]>(1000159);

    public static AttributeDefinition<int?> CustomNumber = new AttributeDefinition<int?>(10050);

    public static AttributeDefinition<string> DeckArchetype = new AttributeDefinition<string>(104450);

    public static AttributeDefinition<ArchetypeID[]> DeckArchetypeList = new AttributeDefinition<ArchetypeID[]>(10830);

    public static AttributeDefinition<DeckID> DeckDefinitionID = new AttributeDefinition<DeckID>(10820);

    public static AttributeDefinition<bool?> DeckNameAutoGenerated = new AttributeDefinition<bool?>(105093);

    /// <summary>
    /// An array of DeckID, so it can hold several decks, unlike the single DeckID definitions
    /// around it.
    /// </summary>
    public static AttributeDefinition<DeckID[]> LastUsedDeck = new AttributeDefinition<DeckID[]>(105091);

    public static AttributeDefinition<TournamentEntryID> DeckEntryID = new AttributeDefinition<TournamentEntryID>(10770);

    public static AttributeDefinition<LocalizableText> DeckName = new AttributeDefinition<LocalizableText>(10800);

    /// <summary>
    /// List&lt;string&gt; rather than string[]. Lists and arrays are distinct types, so code
    /// written for one cannot take the other without conversion. HighlightList,
    /// DefeatedFeatureMatches, UnlockedCampaignDecks, CohortNames and StoryLockReasons are also
    /// lists.
    /// </summary>
    public static AttributeDefinition<List<string>> DeckTags = new AttributeDefinition<List<string>>(10910);

    public static AttributeDefinition<string> DeckUnlockType = new AttributeDefinition<string>(10810);

    public static AttributeDefinition<int?> DeckVersion = new AttributeDefinition<int?>(10780);

    public static AttributeDefinition<ItemTypes?> DeliverableType = new AttributeDefinition<ItemTypes?>(10700);

    public static AttributeDefinition<LocalizableText> Description = new AttributeDefinition<LocalizableText>(10060);

    public static AttributeDefinition<ArchetypeID> DisplayArchetype = new AttributeDefinition<ArchetypeID>(10070);

    public static AttributeDefinition<string> Email = new AttributeDefinition<string>(10310);

    public static AttributeDefinition<ArchetypeID[]> EntryPacks = new AttributeDefinition<ArchetypeID[]>(10740);

    public static AttributeDefinition<object[]> EntryRequirements = new AttributeDefinition<object[]>(10080);

    public static AttributeDefinition<int?> EulaVersion = new AttributeDefinition<int?>(10480);

    public static AttributeDefinition<bool?> Free = new AttributeDefinition<bool?>(103440);

    public static AttributeDefinition<string[]> FriendList = new AttributeDefinition<string[]>(10320);

    public static AttributeDefinition<GenderTypes?> Gender = new AttributeDefinition<GenderTypes?>(10220);

    /// <summary>
    /// GoldCurrency, ArenaTicket, SoulGemsCurrency and RealCurrency are all int?, so each amount is
    /// a whole number no larger than 2,147,483,647 and no smaller than -2,147,483,648.
    /// </summary>
    public static AttributeDefinition<int?> GoldCurrency = new AttributeDefinition<int?>(103950);
    
    public static AttributeDefinition<int?> ArenaTicket = new AttributeDefinition<int?>(103961);

    public static AttributeDefinition<bool?> GuestAccount = new AttributeDefinition<bool?>(200005);

    public static AttributeDefinition<string> GuildMessage = new AttributeDefinition<string>(10880);

    /// <summary>
    /// String keys with int values. NextGuildLevelReward further down uses string keys too, but
    /// with ArchetypeID values.
    /// </summary>
    public static AttributeDefinition<Dictionary<string, int>> GuildPointsMap = new AttributeDefinition<Dictionary<string, int>>(104010);

    public static AttributeDefinition<long?> GuildQuestAwardTime = new AttributeDefinition<long?>(104020);

    public static AttributeDefinition<long?> GuildQuestCompletedCount = new AttributeDefinition<long?>(104070);

    public static AttributeDefinition<AchievementID[]> GuildQuestCurrent = new AttributeDefinition<AchievementID[]>(104040);

    public static AttributeDefinition<long?> GuildQuestLastUpdated = new AttributeDefinition<long?>(104000);

    /// <summary>
    /// A jagged array: an outer array whose inner AchievementID arrays may differ in length. For
    /// example, one inner array of two IDs next to one of a single ID is valid, which a rectangular
    /// array could not hold.
    /// </summary>
    public static AttributeDefinition<AchievementID[][]> GuildQuestOfferAttribute = new AttributeDefinition<AchievementID[][]>(104030);

    /// <summary>
    /// Values are typed object, so each entry must be cast when read. Keys are AchievementID, so
    /// its equality decides which entries count as the same key.
    /// </summary>
    public static AttributeDefinition<Dictionary<AchievementID, object>> GuildQuestStreakBonus = new AttributeDefinition<Dictionary<AchievementID, object>>(104090);

    public static AttributeDefinition<bool?> Hidden = new AttributeDefinition<bool?>(10090);

    /// <summary>
    /// AIDifficulties? wraps the enum in Nullable, like the other enum-typed definitions here.
    /// </summary>
    public static AttributeDefinition<AIDifficulties?> HydraAIDifficulty = new AttributeDefinition<AIDifficulties?>(103630);

    public static AttributeDefinition<object[]> HydraAIFlags = new AttributeDefinition<object[]>(103280);

    /// <summary>
    /// HydraAIInPlayTextbox, HydraAIMinValue, HydraAIOutOfPlayTextbox and
    /// HydraAIStaticValueTextbox, and later HydraAIPilferBonus, HydraAIMinValueInPlay and
    /// HydraAIBreakWardBonus, are the only float? definitions in this class. They can hold
    /// fractional values that the int? priorities cannot.
    /// </summary>
    public static AttributeDefinition<float?> HydraAIInPlayTextbox = new AttributeDefinition<float?>(105010);

    /// <summary>
    /// HydraAIInPlayTurnOrderPriority and HydraAIOutOfPlayTurnOrderPriority are separate int?
    /// values. Nothing here orders or compares them.
    /// </summary>
    public static AttributeDefinition<int?> HydraAIInPlayTurnOrderPriority = new AttributeDefinition<int?>(103610);

    public static AttributeDefinition<int?> NewPlayerQuestOrder = new AttributeDefinition<int?>(104201);

    public static AttributeDefinition<float?> HydraAIMinValue = new AttributeDefinition<float?>(105030);

    public static AttributeDefinition<float?> HydraAIOutOfPlayTextbox = new AttributeDefinition<float?>(105020);

    public static AttributeDefinition<int?> HydraAIOutOfPlayTurnOrderPriority = new AttributeDefinition<int?>(103620);

    public static AttributeDefinition<float?> HydraAIStaticValueTextbox = new AttributeDefinition<float?>(105021);

    public static AttributeDefinition<int?> UnshackleOnRound = new AttributeDefinition<int?>(105092);

    public static AttributeDefinition<string[]> HydraAdditionalHangers = new AttributeDefinition<string[]>(103940);

    public static AttributeDefinition<Areas?> HydraArea = new AttributeDefinition<Areas?>(103130);

    public static AttributeDefinition<int?> HydraAttackCount = new AttributeDefinition<int?>(103260);

    public static AttributeDefinition<int[]> HydraAvailableAfterCampaignNode = new AttributeDefinition<int[]>(105041);

    public static AttributeDefinition<int?> HydraBolsterValue = new AttributeDefinition<int?>(103160);

    /// <summary>
    /// HydraCampaignDeckFormat and HydraCampaignDeckFormatSelectable both carry a DeckFormatID but
    /// are distinct definitions, so each is read and written on its own.
    /// </summary>
    public static AttributeDefinition<DeckFormatID> HydraCampaignDeckFormat = new AttributeDefinition<DeckFormatID>(103380);

    public static AttributeDefinition<DeckFormatID> HydraCampaignDeckFormatSelectable = new AttributeDefinition<DeckFormatID>(104500);

    public static AttributeDefinition<int?> HydraCampaignDeckNumber = new AttributeDefinition<int?>(103530);

    public static AttributeDefinition<LocalizableText> HydraCampaignDeckSuggestion = new AttributeDefinition<LocalizableText>(105050);

    public static AttributeDefinition<CampaignFlags[]> HydraCampaignFlags = new AttributeDefinition<CampaignFlags[]>(103910);

    public static AttributeDefinition<string> HydraCampaignNodeName = new AttributeDefinition<string>(103400);

    public static AttributeDefinition<bool?> HydraCanAttack = new AttributeDefinition<bool?>(103480);

    public static AttributeDefinition<CardTypes?> HydraCardType = new AttributeDefinition<CardTypes?>(103050);

    /// <summary>
    /// HydraColorList and HydraColorLocks share the Colors[] type but are separate definitions, so
    /// a color present in one need not appear in the other.
    /// </summary>
    public static AttributeDefinition<Colors[]> HydraColorList = new AttributeDefinition<Colors[]>(103020);

    public static AttributeDefinition<Colors[]> HydraColorLocks = new AttributeDefinition<Colors[]>(103520);

    /// <summary>
    /// A single EntityID, as are HydraTopShield, TempTarget, LastGaspGhost and LastGaspSource.
    /// HydraIsAttacking and TempTargetList hold EntityID arrays instead.
    /// </summary>
    public static AttributeDefinition<EntityID> HydraControllingPlayer = new AttributeDefinition<EntityID>(103230);

    public static AttributeDefinition<int?> HydraCost = new AttributeDefinition<int?>(103060);

    /// <summary>
    /// An AccountID, while HydraControllingPlayer above is an EntityID, so the two use different ID
    /// types.
    /// </summary>
    public static AttributeDefinition<AccountID> HydraCurrentTurnPlayer = new AttributeDefinition<AccountID>(104490);

    public static AttributeDefinition<DeathInfo> HydraDeathInfoAttr = new AttributeDefinition<DeathInfo>(103250);

    public static AttributeDefinition<int?> HydraDisconnectLoseTurn = new AttributeDefinition<int?>(104480);

    public static AttributeDefinition<int?> HydraEdictCharges = new AttributeDefinition<int?>(103330);

    public static AttributeDefinition<LocalizableText> HydraGameText = new AttributeDefinition<LocalizableText>(103030);

    public static AttributeDefinition<int?> HydraGenericCounters = new AttributeDefinition<int?>(103210);

    public static AttributeDefinition<string[]> HydraGuildAffiliation = new AttributeDefinition<string[]>(105100);

    public static AttributeDefinition<string> HydraGuildName = new AttributeDefinition<string>(104050);

    public static AttributeDefinition<LocalizableText> HydraHangerDisplayText = new AttributeDefinition<LocalizableText>(104105);

    public static AttributeDefinition<bool?> HydraHasCompletedCampaign = new AttributeDefinition<bool?>(104081);

    public static AttributeDefinition<bool?> HydraHasCompletedFunnel = new AttributeDefinition<bool?>(104080);

    /// <summary>
    /// HydraHealth and HydraHealthBonus, like HydraStrength and HydraStrengthBonus below, are
    /// independent int? definitions. No code in this class adds a bonus to its base value.
    /// </summary>
    public static AttributeDefinition<int?> HydraHealth = new AttributeDefinition<int?>(103080);

    public static AttributeDefinition<int?> HydraHealthBonus = new AttributeDefinition<int?>(103500);

    public static AttributeDefinition<bool?> HydraHiddenFromDeckbuilder = new AttributeDefinition<bool?>(105040);

    /// <summary>
    /// Typed EntityID[], while HydraIsDefending just below is a bool?, so the attacking and
    /// defending values have different shapes.
    /// </summary>
    public static AttributeDefinition<EntityID[]> HydraIsAttacking = new AttributeDefinition<EntityID[]>(104470);

    public static AttributeDefinition<bool?> HydraIsCampaign = new AttributeDefinition<bool?>(103510);

    public static AttributeDefinition<bool?> HydraIsDefending = new AttributeDefinition<bool?>(104471);

    public static AttributeDefinition<bool?> HydraIsFavorite = new AttributeDefinition<bool?>(103340);

    public static AttributeDefinition<bool?> HydraIsGoldenPath = new AttributeDefinition<bool?>(103420);

    /// <summary>
    /// HydraKeywordList and HydraRemovedKeywords are Keywords arrays, and
    /// HydraKeywordReferenceCount maps each Keywords value to an int. Dictionary keys are unique,
    /// so the map holds at most one count per keyword.
    /// </summary>
    public static AttributeDefinition<Keywords[]> HydraKeywordList = new AttributeDefinition<Keywords[]>(103140);

    public static AttributeDefinition<Dictionary<Keywords, int>> HydraKeywordReferenceCount = new AttributeDefinition<Dictionary<Keywords, int>>(103270);

    public static AttributeDefinition<Keywords[]> HydraRemovedKeywords = new AttributeDefinition<Keywords[]>(103271);

    public static AttributeDefinition<int?> HydraLaneWidth = new AttributeDefinition<int?>(103240);

    public static AttributeDefinition<ArchetypeID[]> HydraLevelUpFilter = new AttributeDefinition<ArchetypeID[]>(103640);

    /// <summary>
    /// HydraMana and HydraMaxMana are independent int? definitions. This class does not keep
    /// HydraMana at or below HydraMaxMana.
    /// </summary>
    public static AttributeDefinition<int?> HydraMana = new AttributeDefinition<int?>(103090);

    public static AttributeDefinition<int?> HydraMaxMana = new AttributeDefinition<int?>(103100);

    /// <summary>
    /// HydraMultiNodeNumber is an int?, while HydraNodeNumber is a string that can hold non-numeric
    /// text.
    /// </summary>
    public static AttributeDefinition<int?> HydraMultiNodeNumber = new AttributeDefinition<int?>(103600);

    public static AttributeDefinition<string> HydraNodeNumber = new AttributeDefinition<string>(103720);

    public static AttributeDefinition<bool?> HydraNotForNewPlayers = new AttributeDefinition<bool?>(104200);

    /// <summary>
    /// HydraOutOfPlayAbilities, HydraPlayAbilities, HydraResponseAbilities and
    /// HydraTriggeredAbilities all use AbilityID[], so the same ID can appear in more than one of
    /// them.
    /// </summary>
    public static AttributeDefinition<AbilityID[]> HydraOutOfPlayAbilities = new AttributeDefinition<AbilityID[]>(103220);

    public static AttributeDefinition<int?> HydraPendingProphecies = new AttributeDefinition<int?>(103350);

    public static AttributeDefinition<Phases?> HydraPhase = new AttributeDefinition<Phases?>(103070);

    public static AttributeDefinition<AbilityID[]> HydraPlayAbilities = new AttributeDefinition<AbilityID[]>(103110);

    public static AttributeDefinition<LocalizableText> HydraPostCompletionDescription = new AttributeDefinition<LocalizableText>(103470);

    public static AttributeDefinition<DeckInfo[]> HydraPreconstructedDecks = new AttributeDefinition<DeckInfo[]>(103370);

    public static AttributeDefinition<Rarities?> HydraRarity = new AttributeDefinition<Rarities?>(103320);

    public static AttributeDefinition<ArchetypeID[]> HydraReferencedArchs = new AttributeDefinition<ArchetypeID[]>(104104);

    public static AttributeDefinition<AbilityID[]> HydraResponseAbilities = new AttributeDefinition<AbilityID[]>(103000);

    public static AttributeDefinition<int?> HydraRoundNumber = new AttributeDefinition<int?>(103040);

    public static AttributeDefinition<ScenarioTypes?> HydraScenarioType = new AttributeDefinition<ScenarioTypes?>(103390);

    public static AttributeDefinition<int?> HydraStaminaGemCount = new AttributeDefinition<int?>(103081);

    public static AttributeDefinition<Statuses[]> HydraStatus = new AttributeDefinition<Statuses[]>(103120);

    /// <summary>
    /// CardSFX is used directly, not wrapped in Nullable or an array, so the definition carries
    /// exactly one CardSFX value.
    /// </summary>
    public static AttributeDefinition<CardSFX> HydraSFX = new AttributeDefinition<CardSFX>(104106);

    public static AttributeDefinition<int?> HydraStreakBonus = new AttributeDefinition<int?>(104100);

    public static AttributeDefinition<int?> HydraStrength = new AttributeDefinition<int?>(103150);

    public static AttributeDefinition<int?> HydraStrengthBonus = new AttributeDefinition<int?>(103490);

    public static AttributeDefinition<LocalizableText> HydraSubtitle = new AttributeDefinition<LocalizableText>(103360);

    public static AttributeDefinition<Subtypes[]> HydraSubtypeList = new AttributeDefinition<Subtypes[]>(103299);

    public static AttributeDefinition<Supertypes[]> HydraSupertypeList = new AttributeDefinition<Supertypes[]>(103170);

    public static AttributeDefinition<SuppressEffects[]> HydraSuppressEffectList = new AttributeDefinition<SuppressEffects[]>(103180);

    public static AttributeDefinition<EntityID> HydraTopShield = new AttributeDefinition<EntityID>(103190);

    public static AttributeDefinition<AbilityID[]> HydraTriggeredAbilities = new AttributeDefinition<AbilityID[]>(103010);

    public static AttributeDefinition<string> IPAddress = new AttributeDefinition<string>(10460);

    public static AttributeDefinition<string> ImageURL = new AttributeDefinition<string>(10510);

    public static AttributeDefinition<bool?> InPlay = new AttributeDefinition<bool?>(10110);

    public static AttributeDefinition<bool?> IsBase = new AttributeDefinition<bool?>(10120);

    public static AttributeDefinition<bool?> IsDeleted = new AttributeDefinition<bool?>(10130);

    public static AttributeDefinition<bool?> IsNPC = new AttributeDefinition<bool?>(10620);

    public static AttributeDefinition<bool?> IsPremium = new AttributeDefinition<bool?>(104102);

    public static AttributeDefinition<bool?> IsPresentingClone = new AttributeDefinition<bool?>(104109);

    public static AttributeDefinition<bool?> IsTradable = new AttributeDefinition<bool?>(10640);

    public static AttributeDefinition<bool?> IsTutorial = new AttributeDefinition<bool?>(10720);

    public static AttributeDefinition<long?> LastCollectionLossTime = new AttributeDefinition<long?>(10470);

    public static AttributeDefinition<ScenarioID> LastPlayedScenarioID = new AttributeDefinition<ScenarioID>(103450);

    public static AttributeDefinition<ScenarioID> LastUncompletedGoldenPathScenarioID = new AttributeDefinition<ScenarioID>(103460);

    public static AttributeDefinition<long?> LastValidatedDate = new AttributeDefinition<long?>(10870);

    public static AttributeDefinition<int?> Level = new AttributeDefinition<int?>(10330);

    public static AttributeDefinition<string> LocalAddress = new AttributeDefinition<string>(10340);

    public static AttributeDefinition<int?> MaximumNumberOfPurchases = new AttributeDefinition<int?>(10580);

    public static AttributeDefinition<object[]> ModifiesAttributes = new AttributeDefinition<object[]>(10710);

    public static AttributeDefinition<bool?> Mute = new AttributeDefinition<bool?>(10270);

    public static AttributeDefinition<int?> MuteLevel = new AttributeDefinition<int?>(10275);

    public static AttributeDefinition<Dictionary<string, ArchetypeID>> NextGuildLevelReward = new AttributeDefinition<Dictionary<string, ArchetypeID>>(104060);

    public static AttributeDefinition<bool?> NoNameChange = new AttributeDefinition<bool?>(10840);

    public static AttributeDefinition<int?> NumberOfCardsInBooster = new AttributeDefinition<int?>(10200);

    public static AttributeDefinition<int?> NumberOfGames = new AttributeDefinition<int?>(10150);

    public static AttributeDefinition<int?> NumberOfGamesLost = new AttributeDefinition<int?>(10160);

    public static AttributeDefinition<bool?> QuestModeInDraft = new AttributeDefinition<bool?>(103800);

    public static AttributeDefinition<bool?> OnlineStatus = new AttributeDefinition<bool?>(10350);

    public static AttributeDefinition<int?> OverrideSellbackCost = new AttributeDefinition<int?>(1000154);

    public static AttributeDefinition<int?> SoulGemsCurrency = new AttributeDefinition<int?>(103960);

    public static AttributeDefinition<ArchetypeID[]> OtherVersions = new AttributeDefinition<ArchetypeID[]>(104101);

    public static AttributeDefinition<ArchetypeID> Parent = new AttributeDefinition<ArchetypeID>(10170);

    public static AttributeDefinition<string> ParentEmail = new AttributeDefinition<string>(10315);

    public static AttributeDefinition<int?> PauseClock = new AttributeDefinition<int?>(10550);

    public static AttributeDefinition<int?> PlayerNumber = new AttributeDefinition<int?>(10530);

    /// <summary>
    /// PlayHistorySource holds one SerializablePlayHistoryEntity and PlayHistoryTargets an array of
    /// the same type, so a source and its targets share one shape. PlayHistoryEventType is a plain
    /// string.
    /// </summary>
    public static AttributeDefinition<SerializablePlayHistoryEntity> PlayHistorySource = new AttributeDefinition<SerializablePlayHistoryEntity>(105060);

    public static AttributeDefinition<SerializablePlayHistoryEntity[]> PlayHistoryTargets = new AttributeDefinition<SerializablePlayHistoryEntity[]>(105070);

    public static AttributeDefinition<string> PlayHistoryEventType = new AttributeDefinition<string>(105080);

    public static AttributeDefinition<string[]> PreviousCollectionIDs = new AttributeDefinition<string[]>(10370);

    /// <summary>
    /// Each element is itself an IAttribute&lt;int?&gt; rather than a bare number, so reading a
    /// price means reading each element's attribute value.
    /// </summary>
    public static AttributeDefinition<IAttribute<int?>[]> Price = new AttributeDefinition<IAttribute<int?>[]>(77381929);

    /// <summary>
    /// Maps ArchetypeID keys to plain int values, so no entry can hold null. ArchetypeID's Equals
    /// and GetHashCode decide whether two IDs name the same entry.
    /// </summary>
    public static AttributeDefinition<Dictionary<ArchetypeID, int>> ProductPrice = new AttributeDefinition<Dictionary<ArchetypeID, int>>(1164969402);

    public static AttributeDefinition<int?> ProductSortOrder = new AttributeDefinition<int?>(10500);

    public static AttributeDefinition<ProductTypes?> ProductType = new AttributeDefinition<ProductTypes?>(10540);

    public static AttributeDefinition<string> ProductURL = new AttributeDefinition<string>(10520);

    public static AttributeDefinition<bool?> Purchaseable = new AttributeDefinition<bool?>(10490);

    public static AttributeDefinition<int?> RealCurrency = new AttributeDefinition<int?>(2012906479);

    public static AttributeDefinition<LocalizableText> ReferencedCardText = new AttributeDefinition<LocalizableText>(1000111);

    /// <summary>
    /// RewardsCapLosses and RewardsCapWins are int? counts, each paired with a separate long? …Ts
    /// definition. Updating a count and its time means writing two attributes.
    /// </summary>
    public static AttributeDefinition<int?> RewardsCapLosses = new AttributeDefinition<int?>(104120);

    public static AttributeDefinition<long?> RewardsCapLossesTs = new AttributeDefinition<long?>(104140);

    public static AttributeDefinition<int?> RewardsCapWins = new AttributeDefinition<int?>(104110);

    public static AttributeDefinition<long?> RewardsCapWinsTs = new AttributeDefinition<long?>(104130);

    public static AttributeDefinition<string> Role = new AttributeDefinition<string>(10485);

    public static AttributeDefinition<bool?> RunOnce = new AttributeDefinition<bool?>(10100);

    public static AttributeDefinition<ScenarioID> ScenID = new AttributeDefinition<ScenarioID>(10180);

    public static AttributeDefinition<string> ScreenName = new AttributeDefinition<string>(10360);

    public static AttributeDefinition<ArchetypeID> SelectedAvatar = new AttributeDefinition<ArchetypeID>(103430);

    public static AttributeDefinition<int?> SetNumber = new AttributeDefinition<int?>(10190);

    public static AttributeDefinition<int?> SlotPosition = new AttributeDefinition<int?>(10920);

    public static AttributeDefinition<bool?> SniffingEnabled = new AttributeDefinition<bool?>(10450);
    
    /// <summary>
    /// SoliID holds one SolitaireID, and SolitaireGameLossMap below keys an int per SolitaireID, so
    /// each ID can have at most one entry in that map.
    /// </summary>
    public static AttributeDefinition<SolitaireID> SoliID = new AttributeDefinition<SolitaireID>(10210);

    public static AttributeDefinition<Dictionary<SolitaireID, int>> SolitaireGameLossMap = new AttributeDefinition<Dictionary<SolitaireID, int>>(103670);

    public static AttributeDefinition<string> StoreRegion = new AttributeDefinition<string>(10900);

    /// <summary>
    /// Keys are ScenarioID, so its equality governs lookups, and each scenario maps to one
    /// LocalizableText.
    /// </summary>
    public static AttributeDefinition<Dictionary<ScenarioID, LocalizableText>> StoryChoices = new AttributeDefinition<Dictionary<ScenarioID, LocalizableText>>(1000142);

    public static AttributeDefinition<long?> SuspendTimestamp = new AttributeDefinition<long?>(200010);

    /// <summary>
    /// TempInt, TempTarget and TempTargetList are typed int?, EntityID and EntityID[].
    /// </summary>
    public static AttributeDefinition<int?> TempInt = new AttributeDefinition<int?>(10600);

    public static AttributeDefinition<EntityID> TempTarget = new AttributeDefinition<EntityID>(10590);

    public static AttributeDefinition<EntityID[]> TempTargetList = new AttributeDefinition<EntityID[]>(10610);

    public static AttributeDefinition<int?> ThemeDeckVersion = new AttributeDefinition<int?>(10790);

    /// <summary>
    /// An array of NamedTimer, so several timers live under one definition and are replaced
    /// together as one value.
    /// </summary>
    public static AttributeDefinition<NamedTimer[]> Timers = new AttributeDefinition<NamedTimer[]>(10950);

    /// <summary>
    /// Each int key maps to an ArchetypeID array, so one key can map to several archetypes. An
    /// empty array is also a valid value for a key.
    /// </summary>
    public static AttributeDefinition<Dictionary<int, ArchetypeID[]>> UnlockMap = new AttributeDefinition<Dictionary<int, ArchetypeID[]>>(10850);

    /// <summary>
    /// The Unranked group follows the same six-part pattern as Adventure: ELO, game count, wins,
    /// last opponent, last played time and streak.
    /// </summary>
    public static AttributeDefinition<int?> UnrankedELOScore = new AttributeDefinition<int?>(103650);

    public static AttributeDefinition<int?> UnrankedGameCount = new AttributeDefinition<int?>(103710);

    public static AttributeDefinition<int?> UnrankedGameWins = new AttributeDefinition<int?>(103680);

    public static AttributeDefinition<AccountID> UnrankedLastOpponentID = new AttributeDefinition<AccountID>(103660);

    public static AttributeDefinition<long?> UnrankedLastPlayedTime = new AttributeDefinition<long?>(103690);

    public static AttributeDefinition<int?> UnrankedWinLoseStreak = new AttributeDefinition<int?>(103700);

    public static AttributeDefinition<string[]> ValidatedFor = new AttributeDefinition<string[]>(10860);

    /// <summary>
    /// Holds one CampaignChoiceMoment, not an array.
    /// </summary>
    public static AttributeDefinition<CampaignChoiceMoment> CampaignChoiceOffers = new AttributeDefinition<CampaignChoiceMoment>(103301);

    public static AttributeDefinition<bool?> HasReceivedSpecialArenaReward = new AttributeDefinition<bool?>(104095);

    public static AttributeDefinition<bool?> HydraIsWounded = new AttributeDefinition<bool?>(104096);

    /// <summary>
    /// Visible only inside this class. The public SpecialRarityType further down is typed
    /// SpecialRarities? rather than bool?.
    /// </summary>
    private static AttributeDefinition<bool?> IsSpecialRarity = new AttributeDefinition<bool?>(104097);

    public static AttributeDefinition<string[]> HydraAITagList = new AttributeDefinition<string[]>(105110);

    public static AttributeDefinition<float?> HydraAIPilferBonus = new AttributeDefinition<float?>(105111);


    public static AttributeDefinition<bool?> SuperAwesomeHiglightNowPlease = new AttributeDefinition<bool?>(105094);

    /// <summary>
    /// NoEpicStreak and, further down, NoRareStreak are independent int? counters.
    /// </summary>
    public static AttributeDefinition<int?> NoEpicStreak = new AttributeDefinition<int?>(104103);

    /// <summary>
    /// uint? cannot hold negative values, unlike the int? scores around it. CachedLegendRank below
    /// is the only other uint? definition.
    /// </summary>
    public static AttributeDefinition<uint?> RankedSystemProgression = new AttributeDefinition<uint?>(1000001);

    // Ranked PvP
    public static AttributeDefinition<int?> RankedPvPELOScore = new AttributeDefinition<int?>(1000002);

    /// <summary>
    /// A single AccountID. Only the Chaos and Adventure groups add an AccountID[] history beside
    /// their single last opponent.
    /// </summary>
    public static AttributeDefinition<AccountID> RankedPvPLastOpponentID = new AttributeDefinition<AccountID>(1000003);

    public static AttributeDefinition<int?> RankedPvPGameCount = new AttributeDefinition<int?>(1000004);
    public static AttributeDefinition<int?> RankedPvPGameWins = new AttributeDefinition<int?>(1000005);
    public static AttributeDefinition<long?> RankedPvPLastPlayedTime = new AttributeDefinition<long?>(1000006);
    public static AttributeDefinition<int?> RankedPvPWinLoseStreak = new AttributeDefinition<int?>(1000007);

    // Legend PvP
    public static AttributeDefinition<int?> LegendPvPELOScore = new AttributeDefinition<int?>(1000008);

    /// <summary>
    /// The LegendPvP group mirrors RankedPvP with the same six value types, but under different
    /// integers.
    /// </summary>
    public static AttributeDefinition<AccountID> LegendPvPLastOpponentID = new AttributeDefinition<AccountID>(1000009);

    public static AttributeDefinition<int?> LegendPvPGameCount = new AttributeDefinition<int?>(1000010);
    public static AttributeDefinition<int?> LegendPvPGameWins = new AttributeDefinition<int?>(1000011);
    public static AttributeDefinition<long?> LegendPvPLastPlayedTime = new AttributeDefinition<long?>(1000012);
    public static AttributeDefinition<int?> LegendPvPWinLoseStreak = new AttributeDefinition<int?>(1000013);

    public static AttributeDefinition<uint?> CachedLegendRank = new AttributeDefinition<uint?>(1000014);
    /// <summary>
    /// Holds one RankedRewardsDef value, not an array.
    /// </summary>
    public static AttributeDefinition<RankedRewardsDef> PendingRankedRewards = new AttributeDefinition<RankedRewardsDef>(1000015);

    /// <summary>
    /// Shares the Areas? type with HydraArea, so a value from one can be stored in the other
    /// without conversion.
    /// </summary>
    public static AttributeDefinition<Areas?> PendingSacrificeArea = new AttributeDefinition<Areas?>(104108);

    /// <summary>
    /// XpRewardsCapTs (long?) and XpRewardsCapAmt (int?) pair an amount with a time, in the same
    /// way as the RewardsCap… definitions above.
    /// </summary>
    public static AttributeDefinition<long?> XpRewardsCapTs = new AttributeDefinition<long?>(1000130);

    public static AttributeDefinition<int?> XpRewardsCapAmt = new AttributeDefinition<int?>(1000131);

    public static AttributeDefinition<bool?> IsFeatureMatch = new AttributeDefinition<bool?>(1000132);

    /// <summary>
    /// Fully qualified because none of the usings imports cardinal.src itself, only its
    /// sub-namespaces, and a using directive does not bring in types from parent namespaces.
    /// </summary>
    public static AttributeDefinition<cardinal.src.PlaceholderID> AssocScenarioModifier = new AttributeDefinition<cardinal.src.PlaceholderID>(1000133);

    /// <summary>
    /// DynamicCounts is an open object[], while DynamicCount1 to DynamicCount5 are five separate
    /// int? definitions. Nothing in this class keeps the array and the numbered values in step.
    /// </summary>
    public static AttributeDefinition<object[]> DynamicCounts = new AttributeDefinition<object[]>(1000134);
    public static AttributeDefinition<int?> DynamicCount1 = new AttributeDefinition<int?>(1000135);
    public static AttributeDefinition<int?> DynamicCount2 = new AttributeDefinition<int?>(1000136);
    public static AttributeDefinition<int?> DynamicCount3 = new AttributeDefinition<int?>(1000137);
    public static AttributeDefinition<int?> DynamicCount4 = new AttributeDefinition<int?>(1000138);
    public static AttributeDefinition<int?> DynamicCount5 = new AttributeDefinition<int?>(1000139);

    public static AttributeDefinition<LocalizableText> CreatedCardSource = new AttributeDefinition<LocalizableText>(1000140);

    public static AttributeDefinition<string> AvatarVoice = new AttributeDefinition<string>(104150);

    /// <summary>
    /// DamageDoneThisTurn is an int?. Nothing in this class resets it.
    /// </summary>
    public static AttributeDefinition<int?> DamageDoneThisTurn = new AttributeDefinition<int?>(1000143);

    public static AttributeDefinition<EntityID> LastGaspGhost = new AttributeDefinition<EntityID>(1000144);

    public static AttributeDefinition<EntityID> LastGaspSource = new AttributeDefinition<EntityID>(1000145);

    public static AttributeDefinition<bool?> HydraIsStrengthWounded = new AttributeDefinition<bool?>(1004096);

    /// <summary>
    /// SpecialRarities? is a nullable value type, so, as with the other enums, null and unnamed
    /// numeric values are both storable.
    /// </summary>
    public static AttributeDefinition<SpecialRarities?> SpecialRarityType = new AttributeDefinition<SpecialRarities?>(1004097);

    public static AttributeDefinition<long?> AssocEntitlementID = new AttributeDefinition<long?>(1000146);

    public static AttributeDefinition<bool?> ShouldPlayGoingSecondTutorial = new AttributeDefinition<bool?>(1000147);

    public static AttributeDefinition<int?> RankedGamesWonLessThanMinTime = new AttributeDefinition<int?>(1000151);

    public static AttributeDefinition<int?> NoRareStreak = new AttributeDefinition<int?>(1004104);

    /// <summary>
    /// The field is spelled ShackleFlavour and its type ShackleFlavor?, and each must be written
    /// exactly as declared.
    /// </summary>
    public static AttributeDefinition<ShackleFlavor?> ShackleFlavour = new AttributeDefinition<ShackleFlavor?>(103121);

    /// <summary>
    /// IAPOfferID, IABOfferID and later MacOfferID are separate string definitions.
    /// </summary>
    public static AttributeDefinition<string> IAPOfferID = new AttributeDefinition<string>(10650);
    public static AttributeDefinition<string> IABOfferID = new AttributeDefinition<string>(10660);

    public static AttributeDefinition<int[]> KickersActivated = new AttributeDefinition<int[]>(1000152);

    public static AttributeDefinition<long?> GuildQuestDismissTime = new AttributeDefinition<long?>(104031);

    public static AttributeDefinition<long?> AccountCreatedOn = new AttributeDefinition<long?>(10487);

    /// <summary>
    /// A List of Highlights, so order and duplicates are kept as stored.
    /// </summary>
    public static AttributeDefinition<List<Highlights>> HighlightList = new AttributeDefinition<List<Highlights>>(1000153);

    public static AttributeDefinition<List<DeckID>> DefeatedFeatureMatches = new AttributeDefinition<List<DeckID>>(1000148);

    public static AttributeDefinition<bool?> IsColdIntro = new AttributeDefinition<bool?>(1000155);

    public static AttributeDefinition<bool?> EmailVerified = new AttributeDefinition<bool?>(10311);

    public static AttributeDefinition<string> DeviceID = new AttributeDefinition<string>(10972);

    public static AttributeDefinition<string> AuthMethod = new AttributeDefinition<string>(10971);

    public static AttributeDefinition<bool?> ShouldOpenTutorialPack = new AttributeDefinition<bool?>(1000156);

    public static AttributeDefinition<long?> RankedSeasonLastReset = new AttributeDefinition<long?>(1000157);

    public static AttributeDefinition<List<DeckID>> UnlockedCampaignDecks = new AttributeDefinition<List<DeckID>>(1000158);

    public static AttributeDefinition<int?> SellbackVersion = new AttributeDefinition<int?>(11020);

    /// <summary>
    /// Fully qualified because cardinal.account is not imported. The using for cardinal.src.account
    /// names a different namespace.
    /// </summary>
    public static AttributeDefinition<cardinal.account.BEAMID> AssociatedBEAMAccount = new AttributeDefinition<cardinal.account.BEAMID>(1000160);

    public static AttributeDefinition<List<string>> CohortNames = new AttributeDefinition<List<string>>(1000170);

    /// <summary>
    /// The story definitions here use lists, arrays, a nullable enum and an int-keyed dictionary,
    /// so each needs a reader written for its own shape.
    /// </summary>
    public static AttributeDefinition<List<StoryNodeLockReason>> StoryLockReasons = new AttributeDefinition<List<StoryNodeLockReason>>(1000300);
    public static AttributeDefinition<DifficultyLevel?> StoryDifficultyLevel = new AttributeDefinition<DifficultyLevel?>(1000301);
    public static AttributeDefinition<StoryNodeChoice[]> StoryNodeChoices = new AttributeDefinition<StoryNodeChoice[]>(1000302);
    public static AttributeDefinition<string[]> StoryNames = new AttributeDefinition<string[]>(1000400);
    public static AttributeDefinition<bool?> AutoDisplay = new AttributeDefinition<bool?>(1000303);
    public static AttributeDefinition<StoryNodeDialogDisplay[]> StoryNodeScriptDisplay = new AttributeDefinition<StoryNodeDialogDisplay[]>(1000304);
    /// <summary>
    /// Keyed by int, so each key holds at most one StoryNodeOpponentInfo.
    /// </summary>
    public static AttributeDefinition<Dictionary<int, StoryNodeOpponentInfo>> StoryNodeOpponentsInfo = new AttributeDefinition<Dictionary<int, StoryNodeOpponentInfo>>(1000305);
    /// <summary>
    /// Nullable&lt;T&gt; only accepts value types, so WargTime must be a struct.
    /// </summary>
    public static AttributeDefinition<WargTime?> OpenableOnDate = new AttributeDefinition<WargTime?>(10561);
    public static AttributeDefinition<bool?> LastNodeInEpisode = new AttributeDefinition<bool?>(1000503);
    public static AttributeDefinition<string> PromoCodeType = new AttributeDefinition<string>(1000506);
    /// <summary>
    /// HydraShoutLevel holds one ShoutLevel, HydraShoutLevelList an array of them, and
    /// HydraShoutInfoInt and HydraShoutInfoLoc are int? and LocalizableText companions.
    /// </summary>
    public static AttributeDefinition<ShoutLevel> HydraShoutLevel = new AttributeDefinition<ShoutLevel>(103550);
    public static AttributeDefinition<string> MacOfferID = new AttributeDefinition<string>(103671);
    public static AttributeDefinition<float?> HydraAIMinValueInPlay = new AttributeDefinition<float?>(105031);
    public static AttributeDefinition<float?> HydraAIBreakWardBonus = new AttributeDefinition<float?>(105112);
    /// <summary>
    /// The Chaos group repeats the six-part stat pattern and adds ChaosLastOpponentIDs as an
    /// AccountID array, as AdventureLastOpponentIDs does for Adventure.
    /// </summary>
    public static AttributeDefinition<int?> ChaosELOScore = new AttributeDefinition<int?>(1000161);
    public static AttributeDefinition<AccountID> ChaosLastOpponentID = new AttributeDefinition<AccountID>(1000162);
    public static AttributeDefinition<int?> ChaosGameCount = new AttributeDefinition<int?>(1000163);
    public static AttributeDefinition<int?> ChaosGameWins = new AttributeDefinition<int?>(1000164);
    public static AttributeDefinition<long?> ChaosLastPlayedTime = new AttributeDefinition<long?>(1000165);
    public static AttributeDefinition<int?> ChaosWinLoseStreak = new AttributeDefinition<int?>(1000166);
    public static AttributeDefinition<AccountID[]> ChaosLastOpponentIDs = new AttributeDefinition<AccountID[]>(1000167);
    public static AttributeDefinition<AccountID[]> AdventureLastOpponentIDs = new AttributeDefinition<AccountID[]>(103741);
    public static AttributeDefinition<int?> HydraExtraTurnCount = new AttributeDefinition<int?>(1000507);
    public static AttributeDefinition<int?> SteamItemID = new AttributeDefinition<int?>(10973);
    /// <summary>
    /// Maps string keys to string values, one value per key.
    /// </summary>
    public static AttributeDefinition<Dictionary<string, string>> SteamDescription = new AttributeDefinition<Dictionary<string, string>>(10975);
    public static AttributeDefinition<ShoutLevel[]> HydraShoutLevelList = new AttributeDefinition<ShoutLevel[]>(103551);
    public static AttributeDefinition<int?> HydraShoutInfoInt = new AttributeDefinition<int?>(103552);
    public static AttributeDefinition<LocalizableText> HydraShoutInfoLoc = new AttributeDefinition<LocalizableText>(103553);
    public static AttributeDefinition<LocalizableText> HydraHeader = new AttributeDefinition<LocalizableText>(103361);
    public static AttributeDefinition<bool?> IsObservable = new AttributeDefinition<bool?>(10489);
    public static AttributeDefinition<string> LastGaspFlavour = new AttributeDefinition<string>(1000511);
    public static AttributeDefinition<string> PlaymatOverlay = new AttributeDefinition<string>(1000654);
    /// <summary>
    /// The four StoreOffer… definitions are separate LocalizableText values.
    /// </summary>
    public static AttributeDefinition<LocalizableText> StoreOfferGridTitle = new AttributeDefinition<LocalizableText>(1000650);
    public static AttributeDefinition<LocalizableText> StoreOfferGridText = new AttributeDefinition<LocalizableText>(1000651);
    public static AttributeDefinition<LocalizableText> StoreOfferScrollTitle = new AttributeDefinition<LocalizableText>(1000652);
    public static AttributeDefinition<LocalizableText> StoreOfferScrollText = new AttributeDefinition<LocalizableText>(1000653);

    /// <summary>
    /// Runs once, after every field initializer above, on the first access to any static member.
    /// The runtime makes other threads wait until it finishes.
    /// </summary>
    static HydraAttributes()
    {
      // Without BindingFlags.FlattenHierarchy, static fields that CoreAttributes inherits from a
      // base class are not returned, only those it declares. GetFields does not guarantee
      // declaration order.
      var attributeFields = typeof(CoreAttributes).GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
      // Only public static fields are collected. The forwarding properties at the top (Name,
      // Rewards) are properties, not fields, so they are not collected
      // from this class. If CoreAttributes exposes them as public static fields, they arrive
      // through the first call instead. IsSpecialRarity is private, so it is never collected.
      // Definitions is itself a public static field, so it is collected too, and it is still null
      // at this point because it is only assigned below.
      var hydraAttributesFields = typeof(HydraAttributes).GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
      // Concat is lazy, so the two arrays are combined only when the sequence is enumerated, with
      // CoreAttributes fields first.
      var allAttributeFields = attributeFields.Concat(hydraAttributesFields);
      // Receives FieldInfo objects rather than values. For example, 40 fields from CoreAttributes
      // and 300 here would arrive as one sequence of 340 entries, Definitions among them.
      var attributeDefinitions = new FieldsToAttributeDefinitions(allAttributeFields);
      // Assigned only after the constructor call returns. If FieldsToAttributeDefinitions throws,
      // Definitions is never set and type initialization fails as a whole.
      Definitions = attributeDefinitions;
    }
  }
}
