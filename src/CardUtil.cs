using cardinal.card.data;
using hydra.attributes;
using hydra.enums;
using solnerex.core.data.composition;

public static class CardUtil
{
	/// <summary>
	/// Returns false for every component.
	/// </summary>
	public static bool IsCard(DataComponent comp)
	{
		return false;
	}

	/// <summary>
	/// Returns 0 for every card.
	/// </summary>
	public static int? Cost(DataComponent card)
	{
		return 0;
	}

	/// <summary>
	/// The card type an entity or archetype carries; null for anything without attributes.
	/// </summary>
	public static CardTypes? CardType(DataComponent card)
	{
		var attributes = card as AttributeDataComponent;
		return attributes != null ? attributes.GetAttribute(HydraAttributes.HydraCardType).Value : null;
	}

	/// <summary>
	/// The name a colour's art assets end with; neutral has no coloured art.
	/// </summary>
	public static bool tryGetAssetNameForColor(Colors color, out string assetName)
	{
		assetName = color != Colors.Neutral ? color.ToString() : null;
		return assetName != null;
	}
}
