/*
 * Reads a deck's campaign flag, color locks, original deck and shadow link from an attribute set,
 * and combines their versions into one change counter. The constructor fetches the four attributes
 * once. Color locks are copied into a hash set only when the color-lock attribute's version
 * differs from the cached one. That set is handed out through a read-only wrapper that is built
 * once in the constructor.
 */
using System;
using System.Collections.Generic;

using solnerex.core.attributes;
using solnerex.core.deck;
using solnerex.core.data.composition;
using solnerex.core.data.readonlyWrappers;

using hydra.enums;
using hydra.attributes;

using cardinal.data;

public class CampaignDeckData : VersionedDataComponent
{
    private readonly ReadOnlyAttribute<bool?> isCampaignAttr;

    private readonly ReadOnlyAttribute<Colors[]> colorLocksAttr;

    public CampaignDeckData(ReadOnlyAttributes attributes)
    {
        isCampaignAttr = attributes.GetAttribute<bool?>(HydraAttributes.HydraIsCampaign);

        colorLocksAttr = attributes.GetAttribute<Colors[]>(HydraAttributes.HydraColorLocks);

        originalDeck = attributes.GetAttribute<DeckID>(HydraAttributes.OrigDeckDefinition);

        shadowFor = attributes.GetAttribute<DeckID>(HydraAttributes.ShadowFor);

        // colorLocks already exists here because field initializers run before the constructor
        // body.
        _ColorLocks = new ReadOnlyHashSet<Colors>(colorLocks);
    }

    public bool IsCampaign
    {
        get
        {
            bool? isCampaign = isCampaignAttr.Value;
            // A missing value (null) counts as not a campaign.
            return isCampaign != null && isCampaign.Value;
        }
    }

    private readonly HashSet<Colors> colorLocks = new HashSet<Colors>(ColorComparer.Default);
    private readonly ReadOnlyHashSet<Colors> _ColorLocks;

    public ReadOnlyHashSet<Colors> ColorLocks
    {
        get
        {
            // The set is refreshed before returning, so callers see the attribute's current
            // colors.
            updateColorLocks();
            return _ColorLocks;
        }
    }

    private readonly ReadOnlyAttribute<DeckID> originalDeck;
    public DeckID OrigDeckDefinition { get { return originalDeck.Value; } }

    private readonly ReadOnlyAttribute<DeckID> shadowFor;
    public DeckID ShadowFor { get { return shadowFor.Value; } }

    /// <summary>
    /// Starts at 0, so the set is rebuilt the first time the attribute reports any other version.
    /// </summary>
    private ulong cachedColorLocks = 0;
    private void updateColorLocks()
    {
        if (cachedColorLocks != colorLocksAttr.Version)
        {
            cachedColorLocks = colorLocksAttr.Version;
            colorLocks.Clear();

            // A null color list leaves the set empty after the Clear above.
            if (colorLocksAttr.Value != null)
            {
                foreach (Colors color in colorLocksAttr.Value)
                {
                    colorLocks.Add(color);
                }
            }
        }
    }

    public override ulong Version
    {
        get
        {
            // A change in any one of the attribute versions, or the base version, changes this
            // sum.
            return base.Version
                 + isCampaignAttr.Version
                 + colorLocksAttr.Version
                 + originalDeck.Version
                 + shadowFor.Version;
        }
    }
}
