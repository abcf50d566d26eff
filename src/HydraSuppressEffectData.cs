/*
 * Holds a card's suppressed effects as a set built from the suppress-effect list attribute.
 */
using hydra.enums;
using hydra.attributes;
using solnerex.core.attributes;
using solnerex.core.util;
using cardinal.data;

public class HydraSuppressEffectData : AttributeAsSet<SuppressEffects>
{
	public HydraSuppressEffectData(ReadOnlyAttributes attributes)
		: base(attributes.GetAttribute<SuppressEffects[]>(HydraAttributes.HydraSuppressEffectList), SuppressEffectsComparer.Default) { }
	
	/// <summary>
	/// Lists the effects after the label, separated by ", ".
	/// </summary>
	public override string ToString()
	{
		return string.Format("HydraSuppressEffectData - {0}", StringUtil.JoinString(collection, ", "));
	}

}
