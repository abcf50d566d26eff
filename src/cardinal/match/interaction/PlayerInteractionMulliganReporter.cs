/*
 * Sends the local player's mulligan redraw choices to the session, as one interaction message per
 * card whose mark changes. Start waits until the match data and match model are initialized, then
 * caches the session, the selection and the mulligan. Update reports whenever the summed version
 * of the selection indicators and the mulligan changes. Once a report is made after the mulligan
 * has ended, the component destroys itself. Reports are sent in non-AI matches, or in AI matches
 * that are being observed.
 */
using cardinal.src.match.interaction;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace cardinal.match.interaction
{
    public class PlayerInteractionMulliganReporter : MonoBehaviour
    {
        private bool isAIMatch;
        private bool initialized;
        private solnerex.core.session.SessionProvider session;
        private MulliganModel mulligan;
        private HydraMatchData matchData;
        private HydraSelectionControl selection;

        private bool shouldReport
        {
            get
            {
                return initialized && (!isAIMatch || matchData.ObserverModel.IsBeingObserved);
            }
        }

        private IEnumerator Start()
        {
            matchData = HydraMatchData.Find();
            var matchModel = MatchModel.Find();

            // Polls once per frame. shouldReport stays false until initialized is set below, so
            // Update never touches the fields before they are cached.
            while (!matchData.Initialized || !matchModel.Initialized) {
                yield return null;
            }

            session = solnerex.core.session.SessionProvider.Find();
            initialized = true;
            isAIMatch = matchModel.IsAIMatch;
            selection = HydraSelectionControl.Get();
            mulligan = matchData.Mulligan;
        }

        readonly private HashSet<solnerex.core.match.EntityComponent> previouslySelected = new HashSet<solnerex.core.match.EntityComponent>();
        /// <summary>
        /// Sum of two counters. A change in either one makes version differ from cachedVersion and
        /// triggers one report.
        /// </summary>
        private ulong version {get{return selection.Indicators.Version + mulligan.Version;}}
        private ulong cachedVersion;

        void Update()
        {
            if (shouldReport && cachedVersion != version)
            {
                cachedVersion = version;
                reportEntities();
                // The final selection is still reported before the component removes itself.
                if (!mulligan.Active)
                {
                    Destroy(this);
                }
            }
        }
        private void reportEntities()
        {
            // Maps each selected id to its entity and keeps only the cards in player 1's hand.
            var selectedEntities =
                from id in selection.Indicators.Selected
                select matchData.Entities.All[id]
                into entity
                where entity.Parent == matchData.Entities.Player1.Hand
                select entity;

            // Example: previous {A, B} and selected {B, C} report C as marked and A as unmarked.
            // Both Except queries are lazy and read previouslySelected, so the loops must consume
            // them before it is cleared and refilled.
            var newlySelected = selectedEntities.Except(previouslySelected);
            var newlyDeselected = previouslySelected.Except(selectedEntities);

            foreach(var entity in newlySelected)
            {
                reportInteraction(entity, "MarkedForRedraw");
            }

            foreach(var entity in newlyDeselected)
            {
                reportInteraction(entity, "UnmarkedForRedraw");
            }

            previouslySelected.Clear();
            previouslySelected.UnionWith(selectedEntities);
        }

        private void reportInteraction(solnerex.core.match.EntityComponent entity, string flavor)
        {
            session.Write(new InteractedWithAThing(matchData.GameID, entity.EntityID, matchData.Player1AccountID, flavor));
        }

    }
}
