/*
 * Publishes the chapters of one campaign act as a list and pages between acts. The act shown is
 * the act of the active chapter (the selected one, or else the last available one) shifted by
 * actOffset. The page buttons change the offset, and UpdatePage clamps it and hides the buttons at
 * the ends before UpdateData refills the shared chapter list. Awake creates the list once and
 * hands it to the SubscriptionProvider, so views bound to it see each refill.
 */
using System.Collections.ObjectModel;
using cardinal.data;
using cardinal.src.campaign.data;
using solnerex.core;
using solnerex.core.data.composition;
using solnerex.core.progression;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.campaign2.ui
{
    [RequireComponent(typeof(SubscriptionProvider))]
    class CampaignChapterListUpdater : Subscriber<ScenarioComponent>
    {
        readonly VersionedList<ScenarioComponent> chapters = new VersionedList<ScenarioComponent>();
        SimpleListComponent<ScenarioComponent> chapterListComponent;

        [SerializeField] Button pageRight, pageLeft;
        [SerializeField] CanvasGroup chaptersPanelCanvasGroup;

        /// <summary>
        /// Distance in acts from the active chapter's act, not an absolute index; UpdatePage keeps
        /// it in range.
        /// </summary>
        int actOffset;

        ScenarioComponent currentAct;

        void Awake()
        {
            if (pageRight != null)
            {
                pageRight.onClick.AddListener(NextPage);
            }

            if (pageLeft != null)
            {
                pageLeft.onClick.AddListener(PreviousPage);
            }

            // Creates the list component only once and exposes it as the data of this object's
            // SubscriptionProvider.
            if (chapterListComponent == null)
            {
                chapterListComponent = new SimpleListComponent<ScenarioComponent>(chapters);
                GetComponent<SubscriptionProvider>().Data = new DataComposition(chapterListComponent);
            }

        }

        protected override void dataChanged()
        {
            base.dataChanged();
            UpdatePageAndData();
        }

        /// <summary>
        /// Falls back to the provider's last available chapter when nothing is selected.
        /// </summary>
        ScenarioComponent activeChapter()
        {
            var provider = Finder.FindOrThrow<CampaignProvider>();
            var chapter = provider.Selected;
            if (provider.Selected == null)
            {
                chapter = provider.LastChapterAvailable();
            }
            return chapter;
        }

        void UpdateData()
        {
            var provider = Finder.FindOrThrow<CampaignProvider>();
            var chapter = activeChapter();
            // The acts are the children of the chapter's grandparent.
            ReadOnlyCollection<ScenarioComponent> allActs = chapter.Parent.Parent.Children;
            int chapterActIndex = provider.ActIndexForScenario(chapter);
            int actIndex = chapterActIndex + actOffset;
            currentAct = allActs[actIndex];
            int chosenChapterIndex = 0;
            if (currentAct == chapter.Parent && provider.Selected != null)
            {
                chosenChapterIndex = provider.SelectedChapterIndex;
            }
            chapter = currentAct.Children[chosenChapterIndex];
            // Refills the list in place, so the same list object stays bound to the provider.
            chapters.Clear();
            foreach (var ch in currentAct.Children)
            {
                chapters.Add(ch);
            }
        }

        void NextPage()
        {
            // Page clicks are ignored unless the chapter panel is fully visible, with alpha
            // exactly 1.
            if (chaptersPanelCanvasGroup.alpha == 1f)
            {
                actOffset++;
                UpdatePageAndData();
            }
        }

        void PreviousPage()
        {
            if (chaptersPanelCanvasGroup.alpha == 1f)
            {
                actOffset--;
                UpdatePageAndData();
            }
        }

        void UpdatePageAndData()
        {
            // UpdatePage runs first so that UpdateData indexes allActs with an offset that is
            // already clamped.
            UpdatePage();
            UpdateData();
        }

        /// <summary>
        /// Counts acts from the first until it reaches one with no chapters or with an unavailable
        /// first chapter, and returns the index of the act before it. Example: for acts that are
        /// available, available and locked, the counter reaches 2, steps back and returns 1. If
        /// every act is available it returns the last index; if the first act is locked it returns
        /// -1.
        /// </summary>
        int highestActIndex()
        {
            var currentChapter = activeChapter();

            ReadOnlyCollection<ScenarioComponent> allActs = currentChapter.Parent.Parent.Children;
            int actIndex = -1;
            foreach (var act in allActs)
            {
                actIndex++;
                int children = act.Children.Count;
                if (children == 0 || !act.Children[0].Available)
                {
                    actIndex--;
                    break;
                }
            }
            return actIndex;
        }

        void UpdatePage()
        {
            var provider = Finder.FindOrThrow<CampaignProvider>();
            var chapter = activeChapter();
            int chapterActIndex = provider.ActIndexForScenario(chapter);
            int actIndex = chapterActIndex + actOffset;
            ReadOnlyCollection<ScenarioComponent> allActs = chapter.Parent.Parent.Children;

            pageLeft.gameObject.SetActive(true);
            pageRight.gameObject.SetActive(true);
            // Example: with the active chapter in act 2 and an offset of -3, the index is -1. It
            // is clamped to 0, the left button is hidden, and the offset becomes -2.
            if (actIndex <= 0)
            {
                actIndex = 0;
                pageLeft.gameObject.SetActive(false);
            }
            // At or past the highest open act the right button is hidden, but the index itself is
            // only capped at the last act in the list.
            if (actIndex >= highestActIndex())
            {
                actIndex = Mathf.Min(actIndex, allActs.Count - 1);
                pageRight.gameObject.SetActive(false);
            }
            // Stores the clamped index back as an offset from the active chapter's act.
            actOffset = actIndex - chapterActIndex;
        }
    }
}
