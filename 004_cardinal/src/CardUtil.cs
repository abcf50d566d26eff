using cardinal.card.data;
using cardinal.draw.data;
using cardinal.energy.data;
using cardinal.locations.data;
using cardinal.portraits.data;
using cardinal.src.combatants.data;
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
}
