/*
 * At start, shows the soul gem tutorial message if the preference is still set and the soul summon
 * guide has no tutorial in progress. It passes this transform to the message and then clears the
 * preference, so the message appears only once.
 */
namespace cardinal.src.cardsScreen
{
	using solnerex.core.settings.serverSettings.definitions;
	using cardinal.preferences;
	using UnityEngine;
    using solnerex.core;
	using cardinal.src.tutorials;

	public class SoulGemTutorial : MonoBehaviour
	{
		private void Start()
		{
			if(Prefs.ShowSoulGemTutorial)
			{
				SoulSummonGuide guide = Finder.FindOrThrow<SoulSummonGuide>();
				if(!guide.TutorialInProgress)
				{
					TutorialMessageControl messageControl = Finder.FindOrThrow<TutorialMessageControl>();
					string text = "tutorial.soulGems.VOStep3";
					messageControl.ShowMessage(text, true, false, null, transform);

					Prefs.ShowSoulGemTutorial.Set(false);
				}
			}
		}
	}
}
