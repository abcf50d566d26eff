/*
 * Exposes a card's rarity attribute and turns it into a lowercase localized name, caching each
 * name in a static dictionary shared by all instances.
 */
using System.Collections.Generic;
using hydra.enums;
using solnerex.core.attributes;
using hydra.attributes;
	
public class HydraRarityData : AttributeComponent<Rarities?>
{
	private readonly ReadOnlyAttribute<Rarities?> rarity;
	
	public HydraRarityData(ReadOnlyAttributes attributes)
		: base(attributes.GetAttribute<Rarities?>(HydraAttributes.HydraRarity))
	{
		rarity = attributes.GetAttribute<Rarities?>(HydraAttributes.HydraRarity);
	}
	
	public Rarities? Rarity
	{
		get { return rarity.Value; }
	}
	
	static readonly Dictionary<Rarities, string> stringLookup = new Dictionary<Rarities, string>(cardinal.data.RaritiesComparer.Default);
	public override string ToString()
	{
		string stringValue = null;
		
		if (rarity.Value != null)
		{
			// Only the first lookup of each rarity localizes; later calls from any instance reuse
			// that text. The method returns null when the rarity is unset.
			if (!stringLookup.TryGetValue(rarity.Value.Value, out stringValue))
			{
				stringValue = EnumUtil.LocalizeValue(rarity.Value.Value).ToLower();
				stringLookup.Add(rarity.Value.Value, stringValue);
			}
		}
		
		return stringValue;
	}
}
