using solnerex.core.archetypes;
using solnerex.core.attributes;
using solnerex.core.data.composition;

using hydra.attributes;

using System.Collections.ObjectModel;

/// <summary>
/// (Temporarily) hiding max values from being accessible in the client GUI is being done
/// by just not parsing the max archetype variation attributes. This may result in a lot
/// of "error icons" showing up in the GUI where the cap value (X) attribute isn't defined.
/// This is fine for now.
/// </summary>
public class CardProgressionData : DataComponent
{
    private readonly IAttribute<ArchetypeID[]> upgrades;

    public CardProgressionData(ReadOnlyAttributes attributes)
    {
        upgrades = attributes.GetAttribute<ArchetypeID[]>(HydraAttributes.CardProgressionUpgrades);
    }

    /// <summary>
    /// Both a missing array and an empty array mean the card has no upgrade path.
    /// </summary>
    public bool CanLevel { get { return upgrades.Value != null && upgrades.Value.Length > 0; } }
    /// <summary>
    /// A new wrapper is made on every read; a null value gives an empty collection rather than
    /// null.
    /// </summary>
    public ReadOnlyCollection<ArchetypeID> Upgrades { get { return new ReadOnlyCollection<ArchetypeID>(upgrades.Value ?? new ArchetypeID[0]); } }
}
