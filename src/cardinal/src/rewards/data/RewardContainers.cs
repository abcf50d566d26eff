/*
 * Kinds of reward container, starting at NONE (0), so a default value is NONE.
 */
namespace cardinal.src.rewards.data
{
	public enum RewardContainers
	{
		NONE,
		Book,
		MedBook,
		HighBook,
		Bag,
		HighBag,
		Deck,
		WillpowerIntro,
		StrengthIntro,
		IntelligenceIntro,
		AgilityIntro,
		EnduranceIntro,
		PerkBag,
		PerkBook,
		TitleScroll,
		UpgradeBook,
		Map,
		DBH,
		TESO
	}
}
