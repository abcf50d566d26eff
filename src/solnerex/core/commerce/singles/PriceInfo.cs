using solnerex.core.archetypes;

namespace solnerex.core.commerce.singles {
/// <summary>
/// One line of a singles deal: so many copies of an archetype for a total cost.
/// </summary>
public struct PriceInfo
{
	public ArchetypeID ArchetypeID;
	public uint Quantity;
	public int Cost;
}
}
