/*
 * On each versioned update of DraftData that has a draft, and only once both arena card-selection
 * tutorial preferences are off, checks the rarity of every choice. If no choice has a rarity other
 * than Epic, it plays the pick sound effect as a command.
 */
using System.Collections;
using cardinal.adventure;
using solnerex.core;
using solnerex.core.archetypes;
using solnerex.core.commands;
using cardinal.preferences;
using solnerex.core.settings;
using solnerex.core.settings.serverSettings;
using UnityEngine;

namespace cardinal.src.adventure.draft
{
	public class PlayAudioOnEpicDraftPickDisplay : VersionedSubscriber<DraftData>
	{
		private Archetypes archetypes;
		private PlaySFX epicAudioSFX;

		protected override void start()
		{
			base.start();
			archetypes = Finder.FindOrThrow<Archetypes>();
		}

		protected override void dirtyUpdate()
		{
			if (model.Draft != null)
			{
				// The sound is suppressed while either tutorial preference is still set.
				if (!(bool)Prefs.ShowArenaCardSelectionTutorial && !(bool)Prefs.ShowArenaSecondCardSelectionTutorial)
				{
					ArchetypeComponent cardArchetypeComponent = null;
					HydraRarityData rarityData;

					// Starts true, and only a found rarity other than Epic clears it. Choices that
					// are missing from Archetypes or have no rarity data count as epic, and an
					// empty choice list also plays the sound.
					bool allCardsAreEpic = true;
					foreach (var choice in model.Draft.Choices)
					{
						if (archetypes.All.TryGetValue(choice, out cardArchetypeComponent))
						{
							if (cardArchetypeComponent.TryGetOne(out rarityData))
							{
								if (rarityData.Rarity != hydra.enums.Rarities.Epic)
								{
									allCardsAreEpic = false;
								}
							}
						}
					}

					if (allCardsAreEpic)
					{
						StartCoroutine(playEpicPickAudio());
					}
				}
			}
		}

		private IEnumerator playEpicPickAudio()
		{
			// we know this sfx is already loaded in game load
			var sfxToPlay = "Arena/Draft-legendarypick";
			this.epicAudioSFX = new PlaySFX(sfxToPlay);
			yield return CommandUtil.Execute(this.epicAudioSFX);
		}
	}
}
