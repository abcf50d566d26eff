/*
 * Plays a "won new card" voiceover once and moves back to the adventure map when a draft pick is
 * over. The first dirty update checks the voiceover conditions a single time. Every dirty update
 * then checks whether the edit provider is in draft picking and the draft is gone, and if so waits
 * transitionDelay seconds before changing to the Adventure scene. start must run first so
 * editProvider is set.
 */
using System.Collections;
using cardinal.adventure;
using cardinal.preferences;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.settings.serverSettings.definitions;
using UnityEngine;

namespace cardinal.src.deckEditor
{
    public class DeckEditorNavButtonsController : VersionedSubscriber<DraftData>
    {
        [SerializeField] private float transitionDelay = 0.25f;

        private EditDeckProvider editProvider;
        /// <summary>
        /// Set before the conditions are tested, so the voiceover is considered only on the first
        /// dirty update, even when the conditions fail then.
        /// </summary>
        private bool playedVO;
        private PlayVoiceover playWonNewCardVO;

        protected override void start()
        {
            base.start();
            editProvider = Finder.FindOrThrow<EditDeckProvider>();
        }

        protected override void dirtyUpdate()
        {
            if (!playedVO)
            {
                playedVO = true;
                // Plays only on the first pick with exactly one pick remaining, and only when
                // neither tutorial preference is set.
                if (model.Draft != null && model.Draft.PickNum == 1 && model.Draft.RemainingPicks == 1)
                {
                    if (!Prefs.ShowArenaCardSelectionTutorial)
                    {
                        if (!Prefs.ShowAdventureMercenaryPick)
                        {
                            string voKey = "New_Card_Win";
                            if (model.Mode == AdventureModes.Chaos)
                            {
                                // For example, Chaos mode turns "New_Card_Win" into
                                // "Chaos_New_Card_Win".
                                voKey = "Chaos_" + voKey;
                            }
                            playWonNewCardVO = new PlayVoiceover(voKey);
                            Finder.FindOrThrow<CommandExecutor>().Execute(playWonNewCardVO);
                        }
                    }
                }
            }

            if (editProvider.IsDraftPicking) // There is a quick frame where the edit scene will load expecting a card selection draft edit, but will just be an empty deck
            {
                if (model.Draft == null)
                {
                    StartCoroutine(transitionToMap());
                }
            }
        }

        private IEnumerator transitionToMap()
        {
            // Delay taken from the serialized field, 0.25 seconds unless changed in the inspector.
            yield return new WaitForSeconds(transitionDelay);
            Finder.FindOrThrow<CommandExecutor>().Execute(new ChangeScene(SceneName.Adventure));
        }
    }
}
