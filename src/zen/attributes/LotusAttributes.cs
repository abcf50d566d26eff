/*
 * Declares one shared AttributeDefinition instance per attribute, each pairing an integer key with
 * a value type, and builds a single lookup from them that is exposed as Definitions. The lookup is
 * built during the class's static initialization. Reflection gathers the definition fields into an
 * array, and the array is then indexed by key in a dictionary. Callers can resolve a key to its
 * definition or its value type, map a definition instance back to its field name, or enumerate all
 * definitions. An unknown key yields null or object rather than an exception. Both lookup
 * collections are readonly and filled only in the constructor, so their contents are fixed once
 * the class has loaded.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using System.Reflection;

using solnerex.core.attributes;

using solnerex.core.account;
using solnerex.core.achievements;
using solnerex.core.archetypes;
using solnerex.core.deck;
using solnerex.core.guild;
using solnerex.core.ids;
using solnerex.core.localization;
using solnerex.core.match;
using solnerex.core.progression;
using solnerex.core.products;
using solnerex.core.timers;
using solnerex.core.tournament;



namespace zen.attributes
{
    /// <summary>
    /// Registry of every typed attribute. Each public static AttributeDefinition field is picked up
    /// by reflection in _Lookup, so adding a field here is enough to make it resolvable by key and
    /// by name.
    /// </summary>
    public static class LotusAttributes
    {
        /// <summary>
        /// Keys must be unique across all fields: ToDictionary in _Lookup throws on a duplicate
        /// key, which fails the static initializer and makes the whole class unusable.
        /// </summary>
        public static AttributeDefinition<long?> AccountCreatedOn = new AttributeDefinition<long?>(10487);
        /// <summary>
        /// These fields are public and not readonly, and the lookup captures each instance only
        /// once. If a new instance were assigned to a field later, lookups by key would still
        /// return the old one, while GetName would recognise only the new one.
        /// </summary>
        public static AttributeDefinition<GuildID> AccountGuildID = new AttributeDefinition<GuildID>(10430);
        public static AttributeDefinition<long?> AccountLastLogoutTime = new AttributeDefinition<long?>(10380);
        public static AttributeDefinition<int?> AccountLevel = new AttributeDefinition<int?>(10420);
        public static AttributeDefinition<int?> AccountLevelXP = new AttributeDefinition<int?>(10400);
        public static AttributeDefinition<int?> AccountPreviousLevelXP = new AttributeDefinition<int?>(10410);
        /// <summary>
        /// Dictionary, array and scalar value types are all declared the same way; nothing in this
        /// file inspects the shape of a value, only its key and declared type.
        /// </summary>
        public static AttributeDefinition<Dictionary<int, int>> AccountSettings = new AttributeDefinition<Dictionary<int, int>>(10230);
        public static AttributeDefinition<int?> AccountXP = new AttributeDefinition<int?>(10390);
        /// <summary>
        /// Keys around 1200000 sit alongside the five-digit ones. Resolution goes through a
        /// dictionary, so any mix of ranges works as long as no two fields share a key.
        /// </summary>
        public static AttributeDefinition<int?> ActionPoints = new AttributeDefinition<int?>(1200030);
        /// <summary>
        /// Keys need not be multiples of ten: 10921, 10231 and 10321 are as valid as the round
        /// values.
        /// </summary>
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
        /// Enum-typed attributes name zen.enums by its full namespace, because that namespace is
        /// not imported at the top of the file.
        /// </summary>
        public static AttributeDefinition<zen.enums.CardTypes?> CardType = new AttributeDefinition<zen.enums.CardTypes?>(1200000);
        public static AttributeDefinition<int?> CardVersion = new AttributeDefinition<int?>(10035);
        public static AttributeDefinition<bool?> Catalog = new AttributeDefinition<bool?>(10280);
        public static AttributeDefinition<string> CatalogID = new AttributeDefinition<string>(10570);
        public static AttributeDefinition<Dictionary<int, int>> ChallengeProgress = new AttributeDefinition<Dictionary<int, int>>(1200140);
        public static AttributeDefinition<bool?> ClientStartsMission = new AttributeDefinition<bool?>(10440);
        public static AttributeDefinition<zen.enums.Colors?> Color = new AttributeDefinition<zen.enums.Colors?>(1200080);
        /// <summary>
        /// An object[] value type gives no element typing, so code that reads these values has to
        /// know the element types on its own.
        /// </summary>
        public static AttributeDefinition<object[]> CompletionRequirements = new AttributeDefinition<object[]>(10040);
        public static AttributeDefinition<EntityID> ControllingPlayer = new AttributeDefinition<EntityID>(1200040);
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
        public static AttributeDefinition<zen.enums.ItemTypes?> DeliverableType = new AttributeDefinition<zen.enums.ItemTypes?>(10700);
        public static AttributeDefinition<LocalizableText> Description = new AttributeDefinition<LocalizableText>(10060);
        public static AttributeDefinition<ArchetypeID> DisplayArchetype = new AttributeDefinition<ArchetypeID>(10070);
        public static AttributeDefinition<int?> Elo = new AttributeDefinition<int?>(1200160);
        public static AttributeDefinition<string> Email = new AttributeDefinition<string>(10310);
        public static AttributeDefinition<ArchetypeID[]> EntryPacks = new AttributeDefinition<ArchetypeID[]>(10740);
        public static AttributeDefinition<object[]> EntryRequirements = new AttributeDefinition<object[]>(10080);
        public static AttributeDefinition<int?> EulaVersion = new AttributeDefinition<int?>(10480);
        public static AttributeDefinition<string[]> FriendList = new AttributeDefinition<string[]>(10320);
        public static AttributeDefinition<string> FullName = new AttributeDefinition<string>(10321);
        public static AttributeDefinition<zen.enums.GenderTypes?> Gender = new AttributeDefinition<zen.enums.GenderTypes?>(10220);
        public static AttributeDefinition<ArchetypeID> GroupWithProduct = new AttributeDefinition<ArchetypeID>(10960);
        /// <summary>
        /// GuestAccount, like the daily-quest fields, uses a key in yet another range. Key
        /// uniqueness is checked only once, when ToDictionary runs in the lookup constructor.
        /// </summary>
        public static AttributeDefinition<bool?> GuestAccount = new AttributeDefinition<bool?>(200005);
        public static AttributeDefinition<string> GuildMessage = new AttributeDefinition<string>(10880);
        public static AttributeDefinition<int[]> HasChoices = new AttributeDefinition<int[]>(10980);
        public static AttributeDefinition<bool?> Hidden = new AttributeDefinition<bool?>(10090);
        public static AttributeDefinition<string> IPAddress = new AttributeDefinition<string>(10460);
        public static AttributeDefinition<string> ImageURL = new AttributeDefinition<string>(10510);
        /// <summary>
        /// This field breaks the alphabetical order of the block. Where it sits can only change
        /// enumeration order; resolution by key is unaffected.
        /// </summary>
        public static AttributeDefinition<int?> SpecialPowerCoupons = new AttributeDefinition<int?>(1200050);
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
        public static AttributeDefinition<object[]> ModifiesAttributes = new AttributeDefinition<object[]>(10710);
        public static AttributeDefinition<bool?> Mute = new AttributeDefinition<bool?>(10270);
        public static AttributeDefinition<int?> MuteLevel = new AttributeDefinition<int?>(10275);
        public static AttributeDefinition<LocalizableText> Name = new AttributeDefinition<LocalizableText>(10140);
        public static AttributeDefinition<bool?> NoNameChange = new AttributeDefinition<bool?>(10840);
        public static AttributeDefinition<int?> NumberOfCardsInBooster = new AttributeDefinition<int?>(10200);
        public static AttributeDefinition<int?> NumberOfGames = new AttributeDefinition<int?>(10150);
        public static AttributeDefinition<int?> NumberOfGamesLost = new AttributeDefinition<int?>(10160);
        public static AttributeDefinition<int?> NumberOfGuardians = new AttributeDefinition<int?>(1200020);
        public static AttributeDefinition<int?> NumberOfPetals = new AttributeDefinition<int?>(1200010);
        public static AttributeDefinition<bool?> OnlineStatus = new AttributeDefinition<bool?>(10350);
        public static AttributeDefinition<int?> OnTurn = new AttributeDefinition<int?>(1200070);
        public static AttributeDefinition<ArchetypeID[]> OpenProductsInstead = new AttributeDefinition<ArchetypeID[]>(10970);
        public static AttributeDefinition<WrappedID> Parent = new AttributeDefinition<WrappedID>(10170);
        public static AttributeDefinition<string> ParentEmail = new AttributeDefinition<string>(10315);
        public static AttributeDefinition<int?> PauseClock = new AttributeDefinition<int?>(10550);
        public static AttributeDefinition<int?> PlayerNumber = new AttributeDefinition<int?>(10530);
        public static AttributeDefinition<int?> Points = new AttributeDefinition<int?>(1200100);
        public static AttributeDefinition<string[]> PreviousCollectionIDs = new AttributeDefinition<string[]>(10370);
        /// <summary>
        /// Keys are not confined to one range; some are large or negative, so nothing may assume
        /// keys are small, positive or ordered.
        /// </summary>
        public static AttributeDefinition<IAttribute<int?>[]> Price = new AttributeDefinition<IAttribute<int?>[]>(77381929);
        /// <summary>
        /// Keys this large still fit comfortably within int, so they are stored and compared like
        /// any other key.
        /// </summary>
        public static AttributeDefinition<Dictionary<ArchetypeID, int>> ProductPrice = new AttributeDefinition<Dictionary<ArchetypeID, int>>(1164969402);
        public static AttributeDefinition<int?> ProductSortOrder = new AttributeDefinition<int?>(10500);
        public static AttributeDefinition<zen.enums.ProductTypes?> ProductType = new AttributeDefinition<zen.enums.ProductTypes?>(10540);
        public static AttributeDefinition<string> ProductURL = new AttributeDefinition<string>(10520);
        public static AttributeDefinition<bool?> Purchaseable = new AttributeDefinition<bool?>(10490);
        public static AttributeDefinition<int?> RealCurrency = new AttributeDefinition<int?>(2012906479);
        public static AttributeDefinition<string> Region = new AttributeDefinition<string>(10305);
        public static AttributeDefinition<bool?> Resigned = new AttributeDefinition<bool?>(1200150);
        public static AttributeDefinition<RewardDefinition[]> Rewards = new AttributeDefinition<RewardDefinition[]>(10630);
        public static AttributeDefinition<string> Role = new AttributeDefinition<string>(10485);
        public static AttributeDefinition<bool?> RunOnce = new AttributeDefinition<bool?>(10100);
        public static AttributeDefinition<ScenarioID> ScenID = new AttributeDefinition<ScenarioID>(10180);
        public static AttributeDefinition<string> ScreenName = new AttributeDefinition<string>(10360);
        public static AttributeDefinition<string> ScreenNameID = new AttributeDefinition<string>(10361);
        public static AttributeDefinition<int?> SetNumber = new AttributeDefinition<int?>(10190);
        public static AttributeDefinition<int?> SlotPosition = new AttributeDefinition<int?>(10920);
        public static AttributeDefinition<bool?> SniffingEnabled = new AttributeDefinition<bool?>(10450);
        public static AttributeDefinition<SolitaireID> SoliID = new AttributeDefinition<SolitaireID>(10210);
        public static AttributeDefinition<zen.enums.SpecialPowerTypes?> SpecialPowerType = new AttributeDefinition<zen.enums.SpecialPowerTypes?>(1200060);
        public static AttributeDefinition<string> StoreRegion = new AttributeDefinition<string>(10900);
        public static AttributeDefinition<int?> TempInt = new AttributeDefinition<int?>(10600);
        public static AttributeDefinition<EntityID> TempTarget = new AttributeDefinition<EntityID>(10590);
        public static AttributeDefinition<EntityID[]> TempTargetList = new AttributeDefinition<EntityID[]>(10610);
        public static AttributeDefinition<int?> ThemeDeckVersion = new AttributeDefinition<int?>(10790);
        /// <summary>
        /// A negative key is an ordinary dictionary key: Definitions[-605044899] returns this
        /// TicketCurrency instance.
        /// </summary>
        public static AttributeDefinition<int?> TicketCurrency = new AttributeDefinition<int?>(-605044899);
        public static AttributeDefinition<NamedTimer[]> Timers = new AttributeDefinition<NamedTimer[]>(10950);
        public static AttributeDefinition<Dictionary<int, ArchetypeID[]>> UnlockMap = new AttributeDefinition<Dictionary<int, ArchetypeID[]>>(10850);
        public static AttributeDefinition<string[]> ValidatedFor = new AttributeDefinition<string[]>(10860);
        public static AttributeDefinition<int?> VirtualCurrency = new AttributeDefinition<int?>(-706482148);

        /// <summary>
        /// Declared after the alphabetical block but still before Definitions, which is what keeps
        /// it visible to the lookup.
        /// </summary>
        public static AttributeDefinition<AccountID> CurrentTurnPlayer = new AttributeDefinition<AccountID>(1200110);

		// Needs to be after all of the declarations, to avoid hairy compilation issues (static initialization order
		// fiasco).  Even though creating multiple instances is fine, setting Definitions in the constructor of each
		// instance turns it into a mess.
        public static IAttributeDefinitions Definitions = new _Lookup();

        /// <summary>
        /// Read-only lookup built once from the fields above. The array keeps field order for
        /// enumeration; the dictionary serves lookups by key.
        /// </summary>
        class _Lookup : IAttributeDefinitions
        {
            /// <summary>
            /// Holds every gathered definition in the order reflection returned the fields, and
            /// backs both enumeration paths.
            /// </summary>
            readonly IAttributeDefinition[] list;
            /// <summary>
            /// Maps each definition's Key to the same instance held in list, so the indexer and
            /// enumeration hand out identical objects.
            /// </summary>
            readonly Dictionary<int, IAttributeDefinition> definitions;

            /// <summary>
            /// Runs during the static initializer of LotusAttributes, so every field declared above
            /// Definitions already holds its instance. A field declared below Definitions would
            /// still be null here and would break the key projection.
            /// </summary>
            public _Lookup()
            {
                // Only public static fields whose type implements IAttributeDefinition are kept;
                // other static members of the class are skipped.
                list = typeof(LotusAttributes)
                    .GetFields(BindingFlags.Static | BindingFlags.Public)
                    .Where(a => typeof(IAttributeDefinition).IsAssignableFrom(a.FieldType))
                    .Select(a => a.GetValue(null) as IAttributeDefinition)
                    .ToArray();

                // Throws ArgumentException if two definitions share a key.
                definitions = list.ToDictionary(a => a.Key, a => a);
            }

            /// <summary>
            /// Returns null for an unknown key instead of throwing, so callers must check the
            /// result.
            /// </summary>
            public IAttributeDefinition this[int key]
            {
                get
                {
                    // Checking presence first avoids the KeyNotFoundException the dictionary
                    // indexer would throw for a missing key.
                    if (definitions.ContainsKey(key))
                    {
                        // Returns the shared instance itself, so a caller comparing by reference,
                        // as GetName does, will match it.
                        return definitions[key];
                    }
                    else
                    {
                        // Example: this[12345] ends up here, because no field above uses that key.
                        return null;
                    }
                }
            }

            /// <summary>
            /// An unknown key logs a warning and falls back to object, so decoding can carry on
            /// with an untyped value rather than fail.
            /// </summary>
            public Type GetAttributeType(int key)
            {
                // Goes through the indexer, so key resolution follows exactly the same rule as
                // this[key].
                var def = this[key];

                if (def == null)
                {
                    // The warning carries only the numeric key, for example "Unknown attribute
                    // 12345", since there is no field name to report for it.
                    UnityEngine.Debug.LogWarning("Unknown attribute " + key);
                    // Returning object lets the caller treat the value as untyped and carry on.
                    // The warning is logged again on every call with the same unknown key.
                    return typeof(object);
                }

                // Example: key 10390 resolves to AccountXP, so this returns that definition's
                // ValueType.
                return def.ValueType;
            }

            /// <summary>
            /// Matches by reference, not by key, so only the exact instance stored in a field
            /// yields its name. An equal-keyed separate instance, or a definition not listed here,
            /// returns null. Each call scans all fields by reflection.
            /// </summary>
            public string GetName(IAttributeDefinition definition)
            {
                // Stays null unless a field holding this exact instance is found.
                string name = null;

                // Reflects over the fields again instead of reading list, so it compares against
                // the fields' current values rather than the snapshot taken at construction. The
                // Definitions field is also visited, but it holds the lookup, which is not an
                // IAttributeDefinition and so can never equal the argument.
                foreach (var field in typeof(LotusAttributes).GetFields(BindingFlags.Static | BindingFlags.Public))
                {
                    // Passing null returns null, because every field holds a non-null instance
                    // once the class has been initialized.
                    if (ReferenceEquals(field.GetValue(null), definition))
                    {
                        name = field.Name;
                        // Stops at the first match, so if two fields ever held the same instance,
                        // the one reflection lists first would supply the name.
                        break;
                    }
                }

                // Example: GetName(LotusAttributes.Elo) yields "Elo", while GetName(new
                // AttributeDefinition<int?>(1200160)) yields null even though its key matches.
                return name;
            }

            #region IEnumerable implementation

            /// <summary>
            /// Enumerates in reflection field order, which is the order of the array built in the
            /// constructor.
            /// </summary>
            System.Collections.Generic.IEnumerator<IAttributeDefinition> System.Collections.Generic.IEnumerable<IAttributeDefinition>.GetEnumerator()
            {
                // The array's public GetEnumerator is non-generic, so the cast to
                // IEnumerable<IAttributeDefinition> is needed to get a typed enumerator over the
                // same elements.
                return ((System.Collections.Generic.IEnumerable<IAttributeDefinition>)list).GetEnumerator();
            }

            /// <summary>
            /// The non-generic path uses the array's enumerator directly and yields the same
            /// instances in the same order as the generic one.
            /// </summary>
            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                // Neither enumerator exposes the array itself, so callers can read the definitions
                // but cannot replace entries in list.
                return list.GetEnumerator();
            }

            #endregion
        }
    }
}
