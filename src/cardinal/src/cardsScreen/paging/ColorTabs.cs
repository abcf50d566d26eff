/*
 * Collection tabs for five colors plus Multicolor and Neutral, numbered 0 to 6.
 */
namespace cardinal.src.cardsScreen.paging
{
	public enum ColorTabs
	{
		Strength = 0,
		Intelligence =1,
		Willpower = 2,
		Agility = 3,
		Endurance = 4,
		Multicolor = 5,
		Neutral = 6
	}
}
