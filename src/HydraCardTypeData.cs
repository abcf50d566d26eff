/*
 * Reads a card's type, supertype and subtype attributes and turns them into membership checks, a
 * space-separated display string and a set of lowercased search tokens. The Supertypes and
 * Subtypes properties copy the attribute arrays into hash sets, refilling them only when an
 * attribute's version moves. DisplayString and SearchableTokens both rebuild lazily through
 * updateString, which compares a summed Version against the version it last built at. Localized
 * names are cached in static dictionaries shared by all instances and dropped when the localizer's
 * version changes. Blacklists decide which values are hidden from display or from search.
 */
using System;
using System.Collections.Generic;
using System.Text;
using cardinal.data;
using solnerex.core.attributes;
using solnerex.core.localization;
using solnerex.core.data.composition;
using hydra.attributes;
using hydra.enums;

/// <summary>
/// A convenient, dynamic object for retrieving and querying
/// information about the types (and subtypes) of a card.
/// </summary>
public class HydraCardTypeData : DataComponent, IVersionedModel, IHasCachedData
{
    //====================================================
    //
    //  Variables
    //
    //====================================================

    private static readonly Dictionary<CardTypes, string> cardTypeStrings = new Dictionary<CardTypes, string>(CardTypeComparer.Default);

    /// <summary>
    /// This and the neighbouring card type and supertype caches are static, so every instance
    /// shares them; getOrGenerateLocalizedString fills them and updateString clears all three when
    /// it sees a new localizer version.
    /// </summary>
    private static readonly Dictionary<Subtypes, string> cardSubtypeStrings = new Dictionary<Subtypes, string>(SubtypeComparer.Default);

    private static readonly Dictionary<Supertypes, string> cardSupertypeStrings = new Dictionary<Supertypes, string>(SupertypeComparer.Default);

    /// <summary>
    /// Every read goes through these attributes, and their Version values feed this object's
    /// Version.
    /// </summary>
    private readonly IAttribute<CardTypes?> typeAttribute;

    private readonly IAttribute<Supertypes[]> supertypesAttribute;

    private readonly IAttribute<Subtypes[]> subtypesAttribute;

    private ILocalizer localizer;

    /// <summary>
    /// displayString and searchableTokens are rebuilt together by updateString and hold current
    /// values only while stringVersion equals Version.
    /// </summary>
    private string displayString;

    private HashSet<string> searchableTokens;

    private HashSet<Supertypes> supertypes;

    /// <summary>
    /// Attribute version last copied into supertypes; updateSupertypes compares against it to
    /// decide whether to refill.
    /// </summary>
    private ulong supertypeVersion;

    private HashSet<Subtypes> subtypes;

    private ulong subtypeVersion;

    /// <summary>
    /// Determines which Subtypes are left out of the Display String / card rules
    /// </summary>
    private static readonly HashSet<Subtypes> displaySubtypeBlackList = new HashSet<Subtypes>(SubtypeComparer.Default)
                                                                        {
                                                                            hydra.enums.Subtypes.Artifact,
                                                                            hydra.enums.Subtypes.Asset,
                                                                            hydra.enums.Subtypes.Ongoing,
                                                                            hydra.enums.Subtypes.Trap,
                                                                            hydra.enums.Subtypes.Uses,
                                                                            hydra.enums.Subtypes.Shout,
                                                                        };

    /// <summary>
    /// Determines which Subtype appear in Search
    /// </summary>
    private static readonly HashSet<Subtypes> searchSubtypeBlackList = new HashSet<Subtypes>(SubtypeComparer.Default)
                                                                       {
                                                                           hydra.enums.Subtypes.Artifact,
                                                                           hydra.enums.Subtypes.Asset,
                                                                       };

    /// <summary>
    /// Determines which CardTypes can appear in the Display String / card rules
    /// </summary>
    private static readonly HashSet<CardTypes> displayCardTypeBlacklist = new HashSet<CardTypes>(CardTypeComparer.Default)
                                                                          {
                                                                              CardTypes.Creature,
                                                                              CardTypes.EnchantUnit,
                                                                          };

    /// <summary>
    /// Determines which CardTypes can appear in Search
    /// </summary>
    private static readonly HashSet<CardTypes> searchCardTypeBlacklist = new HashSet<CardTypes>(CardTypeComparer.Default)
                                                                         {
                                                                             CardTypes.EnchantUnit,
                                                                         };

    /// <summary>
    /// Each instance keeps its own copy, so the shared caches are cleared once by each instance
    /// that first notices a new localizer version.
    /// </summary>
    private ulong locVersion;

    private ulong stringVersion;

    /// <summary>
    /// Static builder reused by every instance's updateString; it is reset to length 0 before each
    /// build.
    /// </summary>
    private static StringBuilder sb = new StringBuilder();

    //====================================================
    //
    //  Constructor methods
    //
    //====================================================

    public HydraCardTypeData(ReadOnlyAttributes attributes)
        : this(attributes.GetAttribute<CardTypes?>(HydraAttributes.HydraCardType),
               attributes.GetAttribute<Supertypes[]>(HydraAttributes.HydraSupertypeList),
               attributes.GetAttribute<Subtypes[]>(HydraAttributes.HydraSubtypeList))
    {
    }

    public HydraCardTypeData(IAttribute<CardTypes?> cardType,
                             IAttribute<Supertypes[]> superTypes,
                             IAttribute<Subtypes[]> subtypes)
    {
        typeAttribute = cardType;
        supertypesAttribute = superTypes;
        subtypesAttribute = subtypes;
        // The localizer is captured once here; its Version is part of this object's Version, so a
        // language change forces the strings to rebuild.
        localizer = L.Localizer;
    }

    //====================================================
    //
    //  Properties
    //
    //====================================================

    public string DisplayString
    {
        get
        {
            // Rebuilds both the display string and the tokens if any attribute or the localizer
            // changed since the last build.
            updateString();

            return displayString;
        }
    }

    public IEnumerable<string> SearchableTokens
    {
        get
        {
            updateString();

            return searchableTokens;
        }
    }

    public CardTypes? CardType
    {
        get
        {
            return typeAttribute.Value;
        }
    }

    public HashSet<Supertypes> Supertypes
    {
        get
        {
            // Created on first access; later calls return the same set instance and refill it in
            // place, so a caller holding the set sees its contents change.
            if (supertypes == null)
            {
                supertypes = new HashSet<Supertypes>(SupertypeComparer.Default);
            }

            updateSupertypes();

            return supertypes;
        }
    }

    private void updateSupertypes()
    {
        // Refills only when the attribute version differs from the one last copied; a null array
        // leaves the set empty.
        if (supertypeVersion != supertypesAttribute.Version)
        {
            supertypeVersion = supertypesAttribute.Version;

            supertypes.Clear();

            var value = supertypesAttribute.Value;

            if (value != null)
            {
                supertypes.UnionWith(value);
            }
        }
    }

    public HashSet<Subtypes> Subtypes
    {
        get
        {
            if (subtypes == null)
            {
                subtypes = new HashSet<Subtypes>(SubtypeComparer.Default);
            }

            updateSubtypes();

            return subtypes;
        }
    }

    /// <summary>
    /// Same refresh rule as updateSupertypes, applied to the subtype attribute.
    /// </summary>
    private void updateSubtypes()
    {
        if (subtypeVersion != subtypesAttribute.Version)
        {
            subtypeVersion = subtypesAttribute.Version;

            subtypes.Clear();

            var value = subtypesAttribute.Value;

            if (value != null)
            {
                subtypes.UnionWith(value);
            }
        }
    }

    //====================================================
    //
    //  Public Methods
    //
    //====================================================

    public bool Is(CardTypes cardType)
    {
        // Nullable comparison, so a card with no type (null) never matches any value.
        return (CardType == cardType);
    }

    public bool Has(Supertypes supertype)
    {
        return Supertypes.Contains(supertype);
    }

    public bool Has(Subtypes subtype)
    {
        return Subtypes.Contains(subtype);
    }

    //====================================================
    //
    //  Versioning
    //
    //====================================================

    public ulong Version
    {
        // Sum of the three attribute versions and the localizer version; an increase in any of
        // them raises this value, which is what updateString checks.
        get { return typeAttribute.Version + supertypesAttribute.Version + subtypesAttribute.Version + localizer.Version; }
    }

    void IHasCachedData.Clear()
    {
        // Zeroing stringVersion makes the next DisplayString or SearchableTokens access rebuild,
        // since it no longer equals Version.
        stringVersion = 0;
        displayString = String.Empty;
    }

    //====================================================
    //
    //  Utility functions.
    //
    //====================================================

    private void updateString()
    {
        if (stringVersion != Version)
        {
            // Checked before stringVersion is updated, so stale localized names are dropped before
            // any lookup in this build.
            if (locVersion != localizer.Version)
            {
                locVersion = localizer.Version;
                cardTypeStrings.Clear();
                cardSupertypeStrings.Clear();
                cardSubtypeStrings.Clear();
            }

            stringVersion = Version;

            // The token set is created once and cleared thereafter, so the instance handed out by
            // SearchableTokens is reused across rebuilds.
            if (searchableTokens == null)
            {
                searchableTokens = new HashSet<string>();
            }
            else
            {
                searchableTokens.Clear();
            }

            sb.Length = 0;

            if (CardType != null)
            {
                var cardType = CardType.Value;
                string token = null;
                // Creature and EnchantUnit are hidden from display, but only EnchantUnit is hidden
                // from search, so a Creature type is searchable yet not shown.
                if (!displayCardTypeBlacklist.Contains(cardType))
                {
                    token = getOrGenerateLocalizedString(cardType, token, cardTypeStrings);

                    sb.Append(token);
                }

                if (!searchCardTypeBlacklist.Contains(cardType))
                {
                    // token still holds the display branch's string when that branch ran, and then
                    // getOrGenerateLocalizedString returns it without a lookup.
                    token = getOrGenerateLocalizedString(cardType, token, cardTypeStrings);

                    searchableTokens.Add(token.ToLower());
                }
            }

            // Subtypes come in the hash set's enumeration order. Example: a Creature with subtypes
            // {Artifact, Trap} gets an empty display string because all three are hidden from
            // display, and search tokens for the lowercased names of Creature and Trap; Artifact
            // is hidden from both.
            foreach (var subtype in Subtypes)
            {
                string token = null;

                token = getOrGenerateLocalizedString(subtype, token, cardSubtypeStrings);

                if (!displaySubtypeBlackList.Contains(subtype))
                {
                    // The space goes only between words, so no leading space appears when the card
                    // type was hidden.
                    if (sb.Length > 0)
                    {
                        sb.Append(" ");
                    }
                    sb.Append(token);
                }

                if (!searchSubtypeBlackList.Contains(subtype))
                {
                    searchableTokens.Add(token.ToLower());
                }
            }

            // Supertypes are never shown in the display string; each one is only added to the
            // search tokens.
            foreach (var supertype in Supertypes)
            {
                string token = null;

                token = getOrGenerateLocalizedString(supertype, token, cardSupertypeStrings);

                searchableTokens.Add(token.ToLower());
            }

            displayString = sb.ToString();
        }
    }

    /// <summary>
    /// Does a check to see if a there is a cached localized value for an enum. Generates a new one if necessary
    /// </summary>
    /// <typeparam name="T">the enum type parameterization</typeparam>
    /// <param name="enumVal">the enum value to localize</param>
    /// <param name="lookup">what we're searching through for the localization</param>
    /// <param name="token">a nullable word</param>
    /// <returns>the localized string representing enumVal</returns>
    private string getOrGenerateLocalizedString<T>(T enumVal, string token, IDictionary<T, string> lookup) where T : struct
    {
        // A non-null token is returned unchanged; otherwise the cache is consulted and, on a miss,
        // the value is localized and stored so later builds reuse it until the caches are cleared.
        if (token == null && !lookup.TryGetValue(enumVal, out token))
        {
            token = EnumUtil.LocalizeValue(enumVal);
            lookup.Add(enumVal, token);
        }
        return token;
    }
}
