/*
 * Holds the dialog prefabs assigned in the Unity inspector for use in a match and exposes each
 * through a read-only property. The static Find looks up an instance through Finder.FindOrThrow.
 */
using UnityEngine;
using UnityEngine.UI;
using solnerex.core;

using cardinal.src.dialogs;


namespace cardinal.src.ui {
    public class MatchDialogs : MonoBehaviour {
        
        [SerializeField]
        private Dialog scenarioModifierPrefab = null;
        public Dialog ScenarioModifierPrefab { get { return scenarioModifierPrefab; } }
        
        [SerializeField]
        private Dialog laneRulesPrefab = null;
        public Dialog LaneRulesPrefab { get { return laneRulesPrefab; } }

        [SerializeField]
        private Dialog revealDialogPrefab = null;
        public Dialog RevealDialogPrefab { get { return revealDialogPrefab; } }
        
        public static MatchDialogs Find() {
            return Finder.FindOrThrow<MatchDialogs>();
        }
    }
}
