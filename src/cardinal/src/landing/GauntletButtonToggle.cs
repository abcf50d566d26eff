/*
 * Switches the landing screen between its normal buttons and its gauntlet buttons, depending on
 * whether a gauntlet is available. Availability is recomputed every frame. Start applies it
 * directly if the session is already initialized. After that, each change seen while the session
 * is initialized starts a coroutine: it fades out the outgoing group, flips the active states,
 * then fades in the other group. oldAvailability holds the last state acted on, so each change
 * starts one swap.
 */
using System.Collections;
using System.Linq;
using cardinal.src.scenes.transitions;
using solnerex.core;
using solnerex.core.asynctournament;
using solnerex.core.commands;
using solnerex.core.data.providers;
using solnerex.core.session;
using solnerex.core.switchboard;
using UnityEngine;

namespace cardinal.src.landing
{
    public class GauntletButtonToggle : MonoBehaviour
    {
        [SerializeField] private GameObject[] normalButtons;
        [SerializeField] private GameObject[] gauntletButtons;

        private bool oldAvailability;
        private bool gauntletAvailability;
        private AsyncTournamentsProvider asyncTournamentProvider;
        private FeatureSwitchboard switchboard;        
        private SessionProvider session;

        void Start()
        {
            asyncTournamentProvider = AsyncTournamentsProvider.Find();
            switchboard = Finder.FindOrThrow<FeatureSwitchboard>();

            gauntletAvailability = getGauntletAvailability();
            oldAvailability = gauntletAvailability;

            Finder.FindOrThrow(out session);

            if (session.Initialized)
            {
                setButtonsActive();
            }
        }

        private void setButtonsActive()
        {
            foreach (var button in normalButtons)
            {
                // The two groups are always set to opposite states, so only one group is active.
                button.SetActive(!gauntletAvailability);
            }
            foreach (var button in gauntletButtons)
            {
                button.SetActive(gauntletAvailability);
            }
        }

        private bool getGauntletAvailability()
        {
            // True only when the tournament provider is initialized, at least one active
            // tournament is in a state other than Closed, and the "gauntlet" feature switch is
            // open. The && order skips the tournament queries before initialization.
            return asyncTournamentProvider.Initialized
                   && asyncTournamentProvider.ActiveTournaments.Any(x => asyncTournamentProvider.GetTournamentState(x.ID) != States.Closed)
                   && switchboard.GetStatus("gauntlet").Open;
        }

        void Update()
        {
            gauntletAvailability = getGauntletAvailability();

            if (session.Initialized && oldAvailability != gauntletAvailability)
            {
                oldAvailability = gauntletAvailability;
                StartCoroutine(swapButtons());
            }
        }

        private IEnumerator swapButtons()
        {
            // If the gauntlet has just become available, the normal buttons fade out; if it has
            // just become unavailable, the gauntlet buttons fade out. Every button needs a
            // SceneTransitionAnimator.
            var buttonsToMove = (!gauntletAvailability ? gauntletButtons : normalButtons).Select(x => x.gameObject.GetComponent<SceneTransitionAnimator>());

            foreach (var button in buttonsToMove)
            {
                button.FadeOut(SceneTransitionType.Scroll).Execute();
            }
            
            // The query is lazy, so each check fetches the animators again and polls
            // FadeOutComplete until every one of them has finished.
            while (buttonsToMove.Any(x => !x.FadeOutComplete))
            {
                yield return null;
            }

            // Active states flip only after the fade-out, so the outgoing group stays visible
            // while it animates.
            setButtonsActive();

            buttonsToMove = (!gauntletAvailability ? normalButtons : gauntletButtons).Select(x => x.gameObject.GetComponent<SceneTransitionAnimator>());
            
            foreach (var button in buttonsToMove)
            {
                button.FadeIn().Execute();
            }

            while (buttonsToMove.Any(x => !x.FadeOutComplete))
            {
                yield return null;
            }
        }
    }
}
