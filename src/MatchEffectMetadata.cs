/*
 * Describes an effect entry by name, platform and maximum quality, orders such entries, and tests
 * whether a stored entry can serve a requested one. The ordering puts higher Platform values
 * first, then lower MaxQuality, then Name by string.CompareTo. Match, called on the requested
 * value with a candidate entry, accepts it when the entry is on the same platform or on
 * PlatformUtil.DefaultPlatform, its MaxQuality is at least the requested one, and its Name is
 * equal.
 */
using System;
using System.Collections.Generic;
using solnerex.core.data.composition;
using UnityEngine;
using solnerex.core.platform;
using solnerex.core.prefabs;
using hydra;
using hydra.enums;

[Serializable]
public struct MatchEffectMetadata : IComparer<MatchEffectMetadata>, IComparable<MatchEffectMetadata>, IMetadataMatcher<MatchEffectMetadata>
{
    public string Name;
    public uint Platform;
    public int MaxQuality;

    public MatchEffectMetadata(string name, uint platform, int quality)
    {
        Name = name;
        Platform = platform;
        MaxQuality = quality;
    }

    public int Compare(MatchEffectMetadata x, MatchEffectMetadata y)
    {
        int compare = 0;

        // The uint difference is cast to int, so with x.Platform 2 and y.Platform 1 the
        // subtraction wraps to 4294967295, the cast gives -1, and x sorts first.
        compare = (int)(y.Platform - x.Platform);
        
        if (compare == 0)
            compare = x.MaxQuality - y.MaxQuality;

        if (compare == 0)
            compare = x.Name.CompareTo(y.Name);

        return compare;
    }

    public bool Match(MatchEffectMetadata entry)
    {
        // platform check
        bool anyPlatformMatches = entry.Platform == Platform;
        // An entry made for the default platform passes the platform check whatever platform was
        // requested.
        if (!anyPlatformMatches)
            anyPlatformMatches = entry.Platform == PlatformUtil.DefaultPlatform;
        if (anyPlatformMatches)
        {
            // quality check
            anyPlatformMatches = entry.MaxQuality >= MaxQuality;
        }

        if (anyPlatformMatches)
        {
            // name check
            anyPlatformMatches = Name.Equals(entry.Name);
        }

        return anyPlatformMatches;
    }

    public int CompareTo(MatchEffectMetadata other)
    {
        return Compare(this, other);
    }

    public override string ToString()
    {
        return string.Format("{0}: Platform {1}, Quality {2}", Name, Platform, ((QualitySetting)MaxQuality).ToString());
    }
}
