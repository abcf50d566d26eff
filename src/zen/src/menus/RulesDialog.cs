/*
 * Paged rules viewer. Each step displays pages.Count textures from the chosen rules collection on
 * the serialized renderers. Back and Next move by one whole spread, and each button is enabled
 * only while a move in its direction stays in range. Show freezes game time and Hide resets it to
 * 1. PlayTutorial can start an offline match using the same expansion setting as the rules being
 * shown.
 */
using System.Collections;
using System.Collections.Generic;
using solnerex.core.commands;
using UnityEngine;
using UnityEngine.UI;
using zen.menus;
using zen.src.preferences;
using zen.src.match.offlinePlay;
using solnerex.core.session;
using solnerex.core;

namespace zen.src.menus
{
    public class RulesDialog : DialogRenderer, IInterstitial
    {
        [SerializeField]
        private List<Renderer> pages;

        /// <summary>
        /// This must be set through SetRulesCollection before any page change, because RefreshPage
        /// reads its Pages.
        /// </summary>
        private RulesChoiceDialog.RulesCollection displayedRules;

        /// <summary>
        /// This is the index of the first rules page on display. It moves in steps of pages.Count,
        /// so with two renderers it goes 0, 2, 4.
        /// </summary>
        private int currentPage = 0;

        [SerializeField]
        private Button BackButton = null;

        [SerializeField]
        private Button NextButton = null;

        public override IEnumerator Show()
        {
            yield return CommandUtil.Execute(base.Show());
            this.BackButton.onClick.AddListener(PreviousPage);
            this.NextButton.onClick.AddListener(NextPage);
            // A time scale of 0 freezes time-scaled updates while the rules are open.
            Time.timeScale = 0;
        }

        public override void Hide()
        {
            base.Hide();
            this.BackButton.onClick.RemoveListener(PreviousPage);
            this.NextButton.onClick.RemoveListener(NextPage);
            Time.timeScale = 1;
        }

        public void PlayTutorial()
        {
            Hide();
            if (displayedRules.IsExpansion)
            {
                global::zen.src.preferences.Prefs.ShownExpansionTutorialClient.Set(true);
            }
            // Hide has already run at this point, so the time scale is back to 1 before the match
            // starts.
            CommandUtil.Execute(new StartOfflineMatch(4, new string[] { "You" }, true, 10, displayedRules.IsExpansion));
        }

        public void SetRulesCollection(RulesChoiceDialog.RulesCollection collection)
        {
            displayedRules = collection;
            currentPage = 0;
            RefreshPage();
        }

        public void NextPage()
        {
            currentPage += pages.Count;
            RefreshPage();
        }

        public void PreviousPage()
        {
            currentPage -= pages.Count;
            RefreshPage();
        }

        void RefreshPage()
        {
            BackButton.interactable = (currentPage != 0);
            // With 6 rule pages and 2 renderers, Next stays enabled while currentPage is below 4.
            // At 4 the last spread shows pages 4 and 5, and Next is disabled.
            NextButton.interactable = currentPage < displayedRules.Pages.Length - pages.Count;
     
            for(int i = 0; i < pages.Count; i++)
            {
                // Renderer i shows rules page currentPage + i.
                pages[i].material.mainTexture = displayedRules.Pages[currentPage + i];
            }
        }
    }
}
