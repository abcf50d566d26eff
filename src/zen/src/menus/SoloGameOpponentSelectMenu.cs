/*
 * Offline-game setup menu. Difficulty toggles and an expansion toggle load from and save to
 * preferences. Each player-count button starts one offline match against AI at the chosen
 * difficulty. A guard flag, reset on every Show, stops repeat taps from starting more than one
 * match.
 */
using System.Collections;
using UnityEngine;
using solnerex.core;
using solnerex.core.commands;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using zen.src.matchMaking;
using zen.src.matchMaking.commands;
using zen.src.menus;
using zen.src.match.offlinePlay;
using zen.src.preferences;

namespace zen.src.menus
{
    class SoloGameOpponentSelectMenu : DialogRenderer
    {
        /// <summary>
        /// Matched to difficultyToggles by position: the second toggle gives AI level 5.
        /// </summary>
        public int[] difficulties = new int[] { 1, 5, 10 };
        public Toggle[] difficultyToggles = null;
        public Toggle expansionToggle = null;

        public override IEnumerator Show()
        {
            // Cleared on each show so a match can be started again after returning here.
            goingToGame = false;
            yield return CommandUtil.Execute(base.Show());
            if (PromptForTutorialMenu.ShouldPrompt())
            {
                Push<PromptForTutorialMenu>();
            }
            for (var i = 0; i < difficultyToggles.Length; i++)
            {
                // The preference holds a toggle index, not a difficulty value. A stored 2 turns on
                // the third toggle.
                difficultyToggles[i].isOn = (i == Prefs.SoloAILevel.Get().Get());
                // Added on each Show and removed in Hide, so listeners do not pile up across
                // visits.
                difficultyToggles[i].onValueChanged.AddListener(SaveAILevel);
            }
            expansionToggle.isOn = Prefs.ExpansionOn.Get().Get();
            expansionToggle.onValueChanged.AddListener(SaveExpansionToggle);
        }

        public override void Hide()
        {
            base.Hide();
            foreach (var t in difficultyToggles)
            {
                t.onValueChanged.RemoveListener(SaveAILevel);
            }
        }

        /// <summary>
        /// Turns the index from FirstIndexOf over the toggles that are on into its difficulty.
        /// Index 1 becomes 5.
        /// </summary>
        private int aiLevel { get { return difficulties[difficultyToggles.FirstIndexOf(a => a.isOn)]; } }

        void SaveAILevel(bool useless)
        {
            // Saves the index, the same form Show reads back.
            Prefs.SoloAILevel.Set(difficultyToggles.FirstIndexOf(a => a.isOn));
        }

        void SaveExpansionToggle(bool isOn)
        {
            Prefs.ExpansionOn.Set(isOn);
        }

        bool goingToGame = false;

        public void TwoPlayerGame()
        {
            // Only the first tap starts a match; the flag stays set until the next Show.
            if (!goingToGame)
            {
                goingToGame = true;
                // Two seats; only "You" is named, and the rest fall to the AI at aiLevel.
                CommandUtil.Execute(new StartOfflineMatch(2, new[] { "You" }, false, aiLevel, expansionToggle.isOn).WithSpinner());
            }
        }
        
        public void ThreePlayerGame()
        {
            if (!goingToGame)
            {
                goingToGame = true;
                CommandUtil.Execute(new StartOfflineMatch(3, new[] { "You" }, false, aiLevel, expansionToggle.isOn).WithSpinner());
            }
        }
        
        public void FourPlayerGame()
        {
            if (!goingToGame)
            {
                goingToGame = true;
                CommandUtil.Execute(new StartOfflineMatch(4, new[] { "You" }, false, aiLevel, expansionToggle.isOn).WithSpinner());
            }
        }
    }
}
