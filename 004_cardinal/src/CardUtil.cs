using cardinal.card.data;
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
