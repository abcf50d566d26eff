/*
 * Lists the chapters of one act as toggle items. Start resolves the selected chapter, or the last
 * available one, through its parent act and campaign. Increment and Decrement move actIndex
 * between acts and refresh the arrow buttons, but the items change only through UpdateList. When a
 * toggle turns on, its chapter is loaded in one of two ways. Movie scenes play through a movie
 * command followed by a scene change; any other chapter is stored as the campaign selection before
 * the campaign scene reloads.
 */
using cardinal.src.audio;
using solnerex.core;
using solnerex.core.progression;
using solnerex.core.commands;
using solnerex.core.data.composition;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using cardinal.src.campaign.cinemas.commands;
using cardinal.src.campaign.data;

namespace cardinal.src.campaign.chapterSelect
{
    public class ChapterSelectList : MonoBehaviour
    {
        [SerializeField]
        SubscriptionProvider itemPrototype;

        [SerializeField]
        ToggleGroup toggleGroup;

        [SerializeField]
        Button decrementButton;

        [SerializeField]
        Button incrementButton;

        /// <summary>
        /// Indexed by act: billboard i can show only while act i is the displayed act.
        /// </summary>
        [SerializeField]
        GameObject[] rewardPreviewBillboards = new GameObject[3];

        /// <summary>
        /// items and toggles are parallel lists, and index i of each is the item for chapter i of
        /// the current act.
        /// </summary>
        readonly List<SubscriptionProvider> items = new List<SubscriptionProvider>();
        readonly List<Toggle> toggles = new List<Toggle>();
        CampaignProvider campaign;
        Scenarios scenarios;
        IList<ScenarioComponent> acts;
        /// <summary>
        /// -1 until Start resolves the selected act.
        /// </summary>
        int actIndex = -1;

        void Awake()
        {
            // The prototype is only a template; updateList activates each clone.
            itemPrototype.gameObject.SetActive(false);
        }

        void Start()
        {
            Finder.FindOrThrow(out this.campaign);
            Finder.FindOrThrow(out scenarios);

            // The chapter's parent is its act and the act's parent is its campaign; the campaign's
            // children give the act list and the current act index.
            var selectedChapter = this.campaign.Selected ?? this.campaign.LastChapterAvailable();
            var selectedAct = selectedChapter.Parent;
            var selectedCampaign = selectedAct.Parent;
            acts = selectedCampaign.Children;
            actIndex = selectedCampaign.Children.IndexOf(selectedAct);
            updateButtons();
            updateList(selectedChapter);      
        }

        void updateList(ScenarioComponent selectedChapter)
        {
            // Switch-off is allowed while isOn is reassigned, so every toggle can be off when the
            // selection lies in another act; it is turned back off at the end.
            toggleGroup.allowSwitchOff = true;
            var chapters = acts[actIndex].Children;
            // Surplus items are removed from the end: with 5 items and 3 chapters, indices 4 then
            // 3 are destroyed.
            while (items.Count > chapters.Count)
            {
                var index = items.Count - 1;
                var item = items[index];
                items.RemoveAt(index);
                toggles.RemoveAt(index);
                Destroy(item.gameObject);
            }

            for (var i = 0; i < chapters.Count; ++i)
            {
                SubscriptionProvider item;
                Toggle toggle;

                // Existing items are reused, and the prototype is cloned under the toggle group
                // only for new indices.
                if (i < items.Count)
                {
                    item = items[i];
                    toggle = toggles[i];
                }
                else
                {
                    item = GameObjectUtil.Instantiate(itemPrototype, toggleGroup.transform);
                    items.Add(item);

                    toggle = item.gameObject.GetComponentInChildrenOrThrow<Toggle>();
                    toggles.Add(toggle);
                }

                item.Data = chapters[i].Composition;
                item.gameObject.SetActive(true);
                toggle.isOn = chapters[i] == selectedChapter;
                // Locked chapters stay visible but cannot be clicked.
                toggle.interactable = chapters[i].Available || chapters[i].Completed;
                // Keeps the sibling order equal to the chapter order.
                item.transform.SetSiblingIndex(i);
            }

            if (rewardPreviewBillboards != null)
            {
                for(var i = 0; i < rewardPreviewBillboards.Length; i++)
                {
                    var billboard = rewardPreviewBillboards[i];
                    if (billboard != null)
                    {
                        bool activate;

                        // A billboard shows only for the displayed act, only while that act's
                        // final chapter is unfinished, and only when the selected chapter is the
                        // act's last game-scene chapter. For example, with chapters A, B and a
                        // movie C, where C is unfinished, selecting B shows the billboard.
                        if ((i != actIndex) || chapters[chapters.Count-1].Completed)
                        {
                            activate = false;
                        }
                        else
                        {
                            activate = (selectedChapter != null) && (selectedChapter == chapters.LastOrDefault(CampaignProvider.IsGameScene));
                                
                        }

                        billboard.SetActive(activate);
                    }
                }
            }

            toggleGroup.allowSwitchOff = false;   
        }

        bool canDecrement { get { return actIndex > 0; } }
        /// <summary>
        /// Advancing needs a later act and requires that the current act's last chapter be
        /// completed.
        /// </summary>
        bool canIncrement {
            get 
            { 
                var lastChapterIndex = acts[actIndex].Children.Count - 1;
                return actIndex+1 < acts.Count && acts[actIndex].Children[lastChapterIndex].Completed;
            }
        }

        public void Increment()
        {
            if (canIncrement)
            {
                actIndex++;
                updateButtons();
            }
            
        }

        public void Decrement()
        {
            if (canDecrement)
            {
                actIndex--;
                updateButtons();
            }
            
        }

        /// <summary>
        /// The first toggle that is on maps by index to a chapter of the current act. It loads only
        /// when that chapter differs from the selected or last available one, so re-asserting the
        /// current selection does nothing.
        /// </summary>
        public void ToggleChanged(bool isOn)
        {
            if (isOn)
            {
                ScenarioComponent scenarioToLoad = null;
                for (int i = 0; i < toggles.Count; i++)
                {
                    if (toggles[i].isOn)
                    {
                        scenarioToLoad = acts[actIndex].Children[i];
                        break;
                    }
                }
                ScenarioComponent selectedChapter = this.campaign.Selected != null ? this.campaign.Selected : this.campaign.LastChapterAvailable();
                if (scenarioToLoad != null && selectedChapter != scenarioToLoad)
                {
                    Debug.Log("Select: " + scenarioToLoad.GetOne<NameLookup>().Name);
                    load(scenarioToLoad);
                }
            }
        }

        void updateButtons()
        {
            decrementButton.interactable = canDecrement;
            // Buttons are hidden at the first and last act; the increment button stays visible but
            // non-interactive while the current act is unfinished.
            decrementButton.gameObject.SetActive(actIndex > 0);

            incrementButton.interactable = canIncrement;
            incrementButton.gameObject.SetActive(actIndex < acts.Count - 1);
        }

        public void UpdateList()
        {
            updateList(this.campaign.Selected ?? this.campaign.LastChapterAvailable());
        }

        private void load(ScenarioComponent scenario)
        {
            // Movie scenes resolve through ResolveScenarioMovie and then reload the campaign scene
            // with the selection untouched. Any other scene becomes the selection, with
            // PreserveSelectedScenario and HideChapterSelect set before the scene change.
            if (scenario.GetOne<ScenarioTypeData>().IsMovieScene())
            {
                new ResolveScenarioMovie(scenario).Then(new ChangeScene(SceneName.Campaign)).Execute();
            }
            else
            {
                this.campaign.Selected = scenario;
                this.campaign.PreserveSelectedScenario = true;
                this.campaign.HideChapterSelect = true;
                new ChangeScene(SceneName.Campaign).Execute();
            }
        }
    }
}
