/*
 * Lets the player pick one of several rule sets, each holding page textures, an expansion flag and
 * a button. Start wires each button to open the rules dialog with its own collection, and
 * OnDestroy clears those listeners. SelectRules opens a collection by its array index instead.
 */
using solnerex.core;
using solnerex.core.commands;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using zen.src.menus;

namespace zen.menus
{
    public class RulesChoiceDialog : DialogRenderer
    {
        [System.Serializable]
        public struct RulesCollection
        {
            public Texture2D[] Pages;
            public bool IsExpansion;
            public Button Button;
        }
        [SerializeField] private RulesCollection[] rulesCollections = null;

        private void Start()
        {
            foreach (var rc in rulesCollections)
            {
                // The foreach variable is new on each pass, so each listener keeps its own
                // collection rather than the last one.
                rc.Button.onClick.AddListener(delegate { showRules(rc); });
            }
        }

        private void OnDestroy()
        {
            foreach (var rc in rulesCollections)
            {
                rc.Button.onClick.RemoveAllListeners();
            }
        }

        private void showRules(RulesCollection rulesCollection)
        {
            // The rules dialog is reached from the dialog now on top and is handed the collection
            // after it is opened.
            var dl = DialogRenderer.Top.Goto<RulesDialog>();
            dl.SetRulesCollection(rulesCollection);
        }
        
        public void SelectRules(int index)
        {
            showRules(rulesCollections[index]);
        }
    }
}
