/*
 * Models one quest offer as a set of choice compositions with a one-way state machine. The offer
 * starts IDLE, moves to PresentChoices after BeginOffer, to SelectionMade after SelectChoice, and
 * to PresentationComplete after AcknowledgePresentationComplete. Each step succeeds only from the
 * state just before it and marks the component dirty, and a call made out of order is ignored. The
 * static helpers turn QuestChoice options into compositions of guild quests shown as new.
 */
using System.Collections.Generic;
using System.Linq;
using solnerex.core.achievements;
using solnerex.core.data.composition;

namespace cardinal.src.dailyGoals.data
{
    public class QuestOfferData : VersionedDataComponent
    {
        public enum OfferState
        {
            IDLE,
            PresentChoices,
            SelectionMade,
            PresentationComplete
        }

        /// <summary>
        /// The params constructor keeps the array it is given, so a caller that passes an array
        /// directly still holds a reference to it.
        /// </summary>
        public readonly DataComposition[] Choices;

        public DataComposition Selected
        {
            get; private set;
        }

        public int SelectedIndex
        {
            get { return selectedIndex; }
        }

        /// <summary>
        /// A single choice means there is no real decision, and QuestOffersProcessor then skips
        /// sending it.
        /// </summary>
        public bool IsAutomaticChoice
        {
            get { return Choices.Length == 1; }
        }

        public OfferState CurrentOfferState
        {
            // Starts at IDLE, which is the enum default.
            get; private set;
        }

        private int selectedIndex;

        public QuestOfferData(params DataComposition[] choices)
        {
            Choices = choices;
        }

        public QuestOfferData(IEnumerable<DataComposition> choices)
        {
            Choices = choices.ToArray();
        }

        /// <summary>
        /// Move offer from IDLE -> PresentChoices
        /// </summary>
        public void BeginOffer()
        {
            assertCorrectOfferState(OfferState.PresentChoices, OfferState.IDLE);
        }

        /// <summary>
        /// Move from SelectionMade -> PresentationComplete
        /// </summary>
        public void AcknowledgePresentationComplete()
        {
            assertCorrectOfferState(OfferState.PresentationComplete, OfferState.SelectionMade);
        }

        public void SelectChoice(int choiceIndex)
        {
            // A selection made outside PresentChoices is dropped, and any earlier Selected stays
            // in place.
            if (!assertCorrectOfferState(OfferState.SelectionMade, OfferState.PresentChoices))
            {
                return;
            }

            // An index outside Choices throws IndexOutOfRangeException, but by then the state has
            // already moved to SelectionMade.
            selectedIndex = choiceIndex;
            Selected = Choices[selectedIndex];
        }

        private bool assertCorrectOfferState(OfferState requested, OfferState requiredCurrent)
        {
            // For example, SelectChoice in PresentChoices passes, while a second SelectChoice sees
            // SelectionMade and fails.
            var okay = requiredCurrent == CurrentOfferState;
            if (okay)
            {
                CurrentOfferState = requested;
                markDirty();
            }
            return okay;
        }

        /// <summary>
        /// Not a stateless function! will make composition HOT 
        /// </summary>
        public static DataComposition GetCompositionFromOffer(QuestChoice choice, Achievements achievements)
        {
            // The constructor's ToArray runs the Select right away, so each achievement lookup
            // happens here, once.
            return new DataComposition(
                new QuestOfferData( choice.Options.Select(quest => new DataComposition(GuildQuestData.GetDataForQuest(quest, achievements, GuildQuestData.DisplayState.New)))));
        }

        public static DataComposition GetTestCompositionFromOffer(QuestChoice choice, IEnumerable<AchievementComponent> achievements)
        {
            return new DataComposition(
                new QuestOfferData(choice.Options.Select(x => new DataComposition(GuildQuestData.GetDataForTestQuest(x, achievements, GuildQuestData.DisplayState.New)))));
        }

        public static void GetOfferCompositions(IEnumerable<QuestChoice> choices, Achievements achievements, IList<DataComposition> list)
        {
            foreach (var choice in choices)
            {
                list.Add(GetCompositionFromOffer(choice, achievements));
            }
        }

        public static void GetOfferTestCompositions(IEnumerable<QuestChoice> choices, IEnumerable<AchievementComponent> achievements, IList<DataComposition> list)
        {
            foreach (var choice in choices)
            {
                list.Add(GetTestCompositionFromOffer(choice, achievements));
            }
        }
    }
}
