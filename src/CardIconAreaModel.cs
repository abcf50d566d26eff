/*
 * Keeps a sorted list of icons for a card, built from its keyword and status attributes and
 * exposed through Icons. Reading Icons rebuilds the list only when the summed version of this
 * component and both attribute sets differs from the value cached at the last rebuild. A rebuild
 * removes icons whose keyword or status has left its set, adds icons for new entries that pass the
 * filters, and sorts the list with IconSort. Icons added after the first rebuild are flagged so
 * the item renderer flashes them.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using cardinal.data;
using cardinal.src.card;
using solnerex.core.attributes;
using solnerex.core.data.composition;
using hydra.attributes;
using hydra.enums;

public class CardIconAreaModel : VersionedDataComponent
{
    /// <summary>
    /// Keywords in this set never get an icon; membership uses KeywordComparer.Default rather than
    /// default enum equality.
    /// </summary>
    private static readonly HashSet<Keywords> keywordBlackList = new HashSet<Keywords>(KeywordComparer.Default)
    {
        Keywords.Lethal,
        Keywords.Ward,
        Keywords.Guard,
        Keywords.Charge,
        Keywords.Prophecy,
        Keywords.Summon,
        Keywords.Trap,
        Keywords.Activate,
        Keywords.Ongoing,
    };

    /// <summary>
    /// Only statuses in this set get an icon, the opposite of the keyword rule; membership uses
    /// StatusesComparer.Default.
    /// </summary>
    private static readonly HashSet<Statuses> statusesWhiteList = new HashSet<Statuses>(StatusesComparer.Default);

    private readonly List<FlashingCardIcon> icons = new List<FlashingCardIcon>();
    private readonly AttributeAsSet<Statuses> statuses;
    private readonly AttributeAsSet<Keywords> keywords;
    private readonly IconSort iconSort;
    private ReadOnlyCollection<FlashingCardIcon> _readonlyIcons;

    /// <summary>
    /// Summed version at the last rebuild; zero means no rebuild has run yet, which is how
    /// updateIcons recognises the first pass.
    /// </summary>
    private ulong cached;

    public CardIconAreaModel(solnerex.core.attributes.ReadOnlyAttributes attributes)
    {
        statuses = new AttributeAsSet<Statuses>(
            attributes.GetAttribute<hydra.enums.Statuses[]>(HydraAttributes.HydraStatus),
            StatusesComparer.Default);
        keywords = new AttributeAsSet<Keywords>(
            attributes.GetAttribute<hydra.enums.Keywords[]>(HydraAttributes.HydraKeywordList),
            KeywordComparer.Default);
        iconSort = new IconSort();
    }

    /// <summary>
    /// A change in any of the three counters changes the sum, so updateIcons rebuilds after a
    /// change to either attribute set.
    /// </summary>
    public override ulong Version { get { return base.Version + statuses.Version + keywords.Version; } }

    public ReadOnlyCollection<FlashingCardIcon> Icons
    {
        get
        {
            updateIcons();
            return _readonlyIcons;
        }
    }

    private void updateIcons()
    {
        if (cached != Version)
        {
            // Icons created on the first rebuild get New false, so a card's initial icons don't
            // flash; only icons added later do.
            bool isFirst = cached == 0;
            cached = Version;

            // Remove Any Keywords OR Status that aren't present any longer
            for (int i = icons.Count - 1; i >= 0; --i)
            {
                FlashingCardIcon icon = icons[i];

                // && binds tighter than ||, so an icon is dropped if it holds a keyword no longer
                // in the set or a status no longer in the set. Walking backwards keeps RemoveAt
                // from shifting entries that haven't been checked yet.
                if (icon.Icon.Keyword != null && !keywords.Contains(icon.Icon.Keyword.Value)
                    || icon.Icon.Status != null && !statuses.Contains(icon.Icon.Status.Value))
                {
                    icons.RemoveAt(i);
                }
            }
            
            findNewKeywords(isFirst);
            findNewStatuses(isFirst);
            
            // Sorting after the additions places new icons by IconSort order rather than at the
            // end.
            icons.Sort(iconSort);

            // The wrapper is a view over the live list, so it is made once and shows every later
            // rebuild.
            if (_readonlyIcons == null) _readonlyIcons = new ReadOnlyCollection<FlashingCardIcon>(icons);
        }
    }

    private bool containsKeyword(Keywords keyword)
    {
        foreach (FlashingCardIcon icon in icons)
        {
            // This is a lifted comparison: an icon that holds only a status has a null Keyword and
            // never matches.
            if (icon.Icon.Keyword == keyword) return true;
        }

        return false;
    }

    private bool containsStatus(Statuses status)
    {
        foreach (FlashingCardIcon icon in icons)
        {
            if (icon.Icon.Status == status) return true;
        }

        return false;
    }

    private void findNewKeywords(bool isFirst)
    {
        // See if we need to add any new keywords
        foreach (Keywords keyword in keywords)
        {
            if (keywordBlackList.Contains(keyword)) continue;
            if (containsKeyword(keyword)) continue;

            icons.Add(new FlashingCardIcon(new HydraCardIcon(keyword), !isFirst));
        }
    }

    private void findNewStatuses(bool isFirst)
    {
        // See if we need to add any new statuses
        foreach (hydra.enums.Statuses status in statuses)
        {
            if (!statusesWhiteList.Contains(status)) continue; // Skip any statuses that aren't white-listed
            if (containsStatus(status)) continue; // If it's already present, we can skip it

            icons.Add(new FlashingCardIcon(new HydraCardIcon(status), !isFirst));
        }
    }
}
