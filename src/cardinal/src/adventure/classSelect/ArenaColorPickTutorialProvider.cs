using cardinal.preferences;
using cardinal.src.adventure.adventureMap;
using UnityEngine;

namespace cardinal.src.adventure.classSelect
{
	/// <summary>
	/// The class choice screen's onboarding: its prompt shows the first time the screen offers a
	/// choice, and any press closes it.
	/// </summary>
	class ArenaColorPickTutorialProvider : ArenaOnboardingController
	{
		[SerializeField] private string text;

		public void Show()
		{
			if (Prefs.ShowAdventureClassChoiceTutorial)
				ShowArenaTutorial(Prefs.ShowAdventureClassChoiceTutorial, text, true);
		}
	}
}
