/*
 * Wraps a card's nullable strength attribute, taken either from the attribute set or passed in
 * directly.
 */
using hydra.attributes;
using solnerex.core.attributes;

public class HydraStrength : AttributeComponent<int?>
{
	public HydraStrength(ReadOnlyAttributes attributes)
		: base(attributes.GetAttribute<int?>(HydraAttributes.HydraStrength)) { }
	
	public HydraStrength(ReadOnlyAttribute<int?> strengthAttr)
		: base(strengthAttr) { }
}
