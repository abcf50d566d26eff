/*
 * Holds a card's statuses as a set built from the HydraStatus attribute with StatusesComparer,
 * plus a shackle flavour that falls back to Default when unset. Version adds the flavour
 * attribute's counter, so a change to either part changes it.
 */
using hydra.enums;
using solnerex.core.attributes;
using solnerex.core.data.composition;
using solnerex.core.util;
using cardinal.data;
using hydra.attributes;

public class HydraStatusData : AttributeAsSet<Statuses>
{
	readonly IAttribute<ShackleFlavor?> shackleFlavor;
	
	public HydraStatusData(ReadOnlyAttributes attributes)
		: base(attributes.GetAttribute<Statuses[]>(HydraAttributes.HydraStatus), StatusesComparer.Default)
	{
		shackleFlavor = attributes.GetAttribute<ShackleFlavor?>(HydraAttributes.ShackleFlavour);
	}
	
	public ShackleFlavor ShackleFlavor
	{
		get { return shackleFlavor.Value ?? ShackleFlavor.Default; }
	}
	
	public override ulong Version
	{
		get { return base.Version + shackleFlavor.Version; }
	}
}
