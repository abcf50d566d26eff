/*
 * Loads glossary content from a JSON resource and drives the glossary screen. The parser turns the
 * JSON into GlossaryTab and GlossaryTerm objects, then into GlossaryTabData with localized strings
 * and ordered, read-only term lists. The tab list component spawns one GlossaryTabRenderer per
 * tab, and each renderer hands its tab to a sibling selection updater. The updaters and the
 * description and image views all subscribe to the shared SelectedGlossaryTabComponent, so
 * clicking a tab writes it there and every subscriber follows.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using cardinal.src.assetBundles;
using cardinal.src.ui;
using solnerex.core.commands;
using solnerex.core.data;
using UnityEngine;
using UnityEngine.UI;
using cardinal.data;
using solnerex.core.data.composition;
using solnerex.core.localization;
using JsonFx.Json;
using UnityEngine.EventSystems;

namespace cardinal.src.glossary
{   
    /// <summary>
    /// Matches the JSON root, whose glossary key holds the tab array.
    /// </summary>
    class GlossaryHolder
    {
        [JsonName("glossary")]
        public Glossary glossary;
    }

    class Glossary
    {
        [JsonName("tabs")]
        public GlossaryTab[] tabs;
    }

    class GlossaryJSONParser
    {
        /// <summary>
        /// dataPath is a Resources path whose asset is read as a TextAsset; null tab entries are
        /// skipped, and one comparer instance is shared by every tab.
        /// </summary>
        public static List<GlossaryTabData> ReadGlossary(string dataPath)
        {
            List<GlossaryTabData> tabData = new List<GlossaryTabData>();
                                                
            var glossaryText = Resources.Load(dataPath) as TextAsset;

            GlossaryHolder holder;
            JSON.Deserialize(glossaryText.text, out holder);

            Glossary glossaryDefinition = holder.glossary;

            var termComparer = new CompareGlossaryTermDataByTitle();

            for(var index = 0; index < glossaryDefinition.tabs.Length; index++)
            {
                if (glossaryDefinition.tabs[index] != null)
                {
                    tabData.Add(new GlossaryTabData(glossaryDefinition.tabs[index], termComparer));
                }
            }
            return tabData;
        }
    }

    /// <summary>
    /// Immutable data for one tab; the read-only term list keeps renderers from changing the order.
    /// </summary>
    class GlossaryTabData : VersionedDataComponent
    {
        public readonly string tabIdentifier;
        public readonly LocalizedString name;
        public readonly LocalizedString header;
        public readonly string headerPrefab;
        public readonly string bigImage;
        public readonly string bigPrefab;
        public readonly ReadOnlyCollection<GlossaryTermData> terms;

        public GlossaryTabData(GlossaryTab tab, CompareGlossaryTermDataByTitle termComparer)
        {
            tabIdentifier = tab.tabIdentifier;
            name = (LocalizedString)tab.name;
            header = (LocalizedString)tab.header;
            bigImage = tab.bigImage;
            bigPrefab = tab.bigPrefab;
            headerPrefab = tab.headerPrefab;

            // Terms without orderByTitle keep their JSON order and come first; the rest are sorted
            // by termComparer and appended. For example A, C(by title), B(by title), D gives A, D,
            // then C and B in comparer order.
            var termDataList = new List<GlossaryTermData>();
            var termDataListByTitle = new List<GlossaryTermData>();
            foreach (var term in tab.terms)
            {
                if (term.orderByTitle)
                {
                    termDataListByTitle.Add(new GlossaryTermData(term));
                }
                else
                {
                    termDataList.Add(new GlossaryTermData(term));
                }
            }
            if (termDataListByTitle.Count > 0)
            {
                termDataListByTitle.Sort(termComparer);
                termDataList.AddRange(termDataListByTitle);
            }
            terms = termDataList.AsReadOnly();
        }
    }

    class GlossaryTab
    {
        [JsonName("tabIdentifier")]
        public string tabIdentifier;
        [JsonName("name")]
        public string name;
        [JsonName("headerPrefab")]
        public string headerPrefab;
        [JsonName("header")]
        public string header;
        [JsonName("bigImage")]
        public string bigImage;
        [JsonName("bigPrefab")]
        public string bigPrefab;
        /// <summary>
        /// The JSON key for the term array is the singular term.
        /// </summary>
        [JsonName("term")]
        public GlossaryTerm[] terms;
    }

    /// <summary>
    /// Draws a tab's name and passes the tab to the GlossaryTabSelectionUpdater that
    /// RequireComponent guarantees on the same object.
    /// </summary>
    [RequireComponent(typeof(GlossaryTabSelectionUpdater))]
    class GlossaryTabRenderer : VersionedView<GlossaryTabData>, IGameObject
    {
        [SerializeField]
        private Text nameText;

        protected override void dirtyUpdate()
        {
            nameText.text = (string)Model.name;
            gameObject.GetComponent<GlossaryTabSelectionUpdater>().Tab = Model;
        }

        GameObject IGameObject.gameObject { get { return this.gameObject; } }
        Transform IGameObject.transform { get { return this.transform; } }
    }

    /// <summary>
    /// Keeps a tab's toggle and animator in step with the shared selected tab. Selection flows both
    /// ways: a model change turns this toggle on when its tab is selected, and a toggle change
    /// writes the tab back into the model.
    /// </summary>
    [RequireComponent(typeof(Toggle))]
    class GlossaryTabSelectionUpdater : VersionedSubscriber<SelectedGlossaryTabComponent>, IPointerEnterHandler, IPointerExitHandler
    {
        [SerializeField]
        private string overTrigger = string.Empty;
        [SerializeField]
        private string enableTrigger = string.Empty;
        [SerializeField]
        private string disableTrigger = string.Empty;

        private Animator animator;

        /// <summary>
        /// Tracks the last handled toggle state, so repeated events with the same value trigger no
        /// animation.
        /// </summary>
        public bool isSelected = false;

        private GlossaryTabData _tab;

        /// <summary>
        /// Assigning a tab applies the current selection immediately, without waiting for a model
        /// change.
        /// </summary>
        public GlossaryTabData Tab { get { return _tab; } set { _tab = value; updateSelection(); } }

        private Toggle toggle;

        protected override void start()
        {
            toggle = GetComponent<Toggle>();
            // Joining the parent's toggle group makes tabs mutually exclusive, so turning one on
            // turns the previous one off and fires that tab's listener with false.
            toggle.group = GetComponentInParent<ToggleGroup>();
            toggle.onValueChanged.AddListener(TabWasSelected);
            animator = GetComponent<Animator>();
        }

        protected override void dirtyUpdate()
        {
            updateSelection();
        }

        private void updateSelection()
        {
            // Nothing to do until both this tab and a selected tab are known.
            if(Tab == null || model == null || model.SelectedTab == null)
            {
                return;
            }

            if(model.SelectedTab == Tab)
            {                       
                toggle.isOn = true;
                toggle.Select();
            }
            else
            {
                disableTab();
            }
        }

        /// <summary>
        /// Flips isSelected only on a real change. The model is written only when it differs, so a
        /// selection made in response to the model doesn't write the same tab back.
        /// </summary>
        public void TabWasSelected(bool selected)
        {
            resetTriggers();

            if (isSelected && !selected)
            {
                disableTab();
                isSelected = false;
            }
            else if (selected && !isSelected)
            {
                enableTab();
                if (Model.SelectedTab != Tab)
                {
                    Model.SelectedTab = Tab;
                }
                isSelected = true;
            }
        }

        /// <summary>
        /// Hovering highlights an unselected tab; a selected tab replays its enabled state.
        /// </summary>
        public void OnPointerEnter(PointerEventData eventData)
        {
            resetTriggers();
            if (!isSelected)
            {               
                highlightTab();
            }
            else
            {
                enableTab();
            }
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            resetTriggers();
            if (!isSelected)
            {
                disableTab();
            }
            else
            {
                enableTab();
            }
        }

        /// <summary>
        /// Clears pending triggers so only the one set next fires; every animation helper does
        /// nothing when there is no Animator.
        /// </summary>
        private void resetTriggers()
        {
            if (animator != null)
            {
                animator.ResetTrigger(this.overTrigger);
                animator.ResetTrigger(this.enableTrigger);
                animator.ResetTrigger(this.disableTrigger);
            }
        }

        private void enableTab()
        {
            if (animator != null)
            {
                animator.SetTrigger(this.enableTrigger);
            }
        }

        private void disableTab()
        {
            if (animator != null)
            {
                this.animator.SetTrigger(this.disableTrigger);
            }
        }

        private void highlightTab()
        {
            if (animator != null)
            {
                animator.SetTrigger(this.overTrigger);                
            }
        }
    }

    class GlossaryTabUpdater : VersionedSubscriber<SimpleListComponent<GlossaryTabData>>, IPrefabProvider<GlossaryTabData>
    {
        [SerializeField]
        private GlossaryTabRenderer prefab;

        [SerializeField]
        private GameObject tabBar;

        private readonly List<GlossaryTabRenderer> tabs = new List<GlossaryTabRenderer>();

        protected override void dirtyUpdate()
        {
            // Destroys every previous renderer object before regenerating, so the bar always
            // mirrors model.List.
            for (var i = tabs.Count - 1; i >= 0; --i)
            {
                Destroy(tabs[i].gameObject);
            }
            tabs.Clear();

            // This component is the prefab provider, and it returns the same prefab for every tab.
            CardinalListUtil.GenerateItems(model.List, this, tabBar.transform, tabs);
        }

        IView<GlossaryTabData> IPrefabProvider<GlossaryTabData>.GetPrefab(GlossaryTabData datum)
        {
            return prefab;
        }
    }

    [RequireComponent(typeof(Text))]
    class GlossaryDescriptionRenderer : VersionedSubscriber<SelectedGlossaryTabComponent>
    {
        private Text description;

        protected override void dirtyUpdate()
        {

			// Shows the selected tab's header; with no selection the previous text stays.
			if(model.SelectedTab != null)
            {
                description = GetComponent<Text>();
                description.text = (string)Model.SelectedTab.header;
            }
        }
    }

    class GlossaryBigImageUpdater : VersionedSubscriber<SelectedGlossaryTabComponent>
    {
        [SerializeField]
        private AssetBundleTexture abt;
        private Image image;

        /// <summary>
        /// Hidden with a clear color until a tab with a big image is selected.
        /// </summary>
        private void Awake()
        {
            image = GetComponent<Image>();
            image.color = Color.clear;
        }

        protected override void dirtyUpdate()
        {
            string bigImage = Model.SelectedTab.bigImage;

            if (!string.IsNullOrEmpty(bigImage))
            {
                // The asset name is the image name plus _glossary_png, lower-cased, so Map becomes
                // map_glossary_png.
                abt.LoadAsset(string.Format("{0}_glossary_png", bigImage).ToLower());
                image.color = Color.white;
            }
            else
            {
                image.color = Color.clear;
            }
        }
    }

    public class GlossaryTermData : DataComponent
    {
        public enum ImageLocation
        {
            Left,
            Right,
            UpperLeft,
            None,
        }

        public readonly string icon;
        public readonly LocalizedString title;
        public readonly LocalizedString description;
        public readonly ImageLocation imageLocation;

        internal GlossaryTermData(GlossaryTerm term)
        {
            icon = term.icon;
            title = (LocalizedString)term.title;
            description = (LocalizedString)term.description;
            // An empty or missing imageLocation leaves the enum default, Left. Enum.Parse is
            // case-sensitive and throws ArgumentException for a name not in ImageLocation.
            if (!string.IsNullOrEmpty(term.imageLocation))
            {
                imageLocation = (ImageLocation)Enum.Parse(typeof(ImageLocation), term.imageLocation);
            }
        }
    }

    /// <summary>
    /// Raw JSON shape of one term, which GlossaryTabData converts to GlossaryTermData.
    /// </summary>
    class GlossaryTerm
    {
        [JsonName("icon")]
        public string icon;
        [JsonName("title")]
        public string title;
        [JsonName("description")]
        public string description;
        [JsonName("imageLocation")]
        public string imageLocation;
        [JsonName("orderByTitle")]
        public bool orderByTitle;
    }
}
