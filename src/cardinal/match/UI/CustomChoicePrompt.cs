/*
 * Shows one button per custom choice offered by the selection control and reports the picked index
 * back through EndOffer. Start waits for the match to initialize before fetching the prompt model,
 * and Update rebuilds the buttons each time that model's version changes.
 */
using System.Collections;
using System.Collections.Generic;
using hydra.match;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using solnerex.core.localization;
using solnerex.core.ui.ugui.button;

namespace cardinal.match.UI
{
    public class CustomChoicePrompt : MonoBehaviour
    {
        [SerializeField] private RectTransform anchor;
        [SerializeField] private ButtonSkinText prefab;

        private LocalizedString model;
        private HydraSelectionControl selection;

        private List<Button> buttons = new List<Button>();
        
        private IEnumerator Start()
        {
            var match = HydraMatchData.Find();
            while(!match.Initialized)
                yield return null;

            var trueTimeline = TrueTimelineMatchData.Find();
            selection = HydraSelectionControl.Get();

            model = trueTimeline.Prompt;
        }

        /// <summary>
        /// Version of the prompt last rendered. Because it starts at 0, a model still at version 0
        /// produces no buttons until its version changes.
        /// </summary>
        private ulong cachedVersion;
        private void Update()
        {
            // Until Start has finished, model is null and nothing is drawn.
            if(model == null || cachedVersion == model.Version)
                return;
            var choices = selection.CustomChoices;
            if(choices != null)
            {
                if(buttons.Count > 0)
                    cleanupButtons();
                for(int i = 0; i < choices.Length; i++)
                {
                    var choice = choices[i];
                    // Copied on each iteration so every click handler captures its own index
                    // rather than the shared loop variable.
                    var choiceIndex = i;
                    var instance = GameObjectUtil.Instantiate(prefab, anchor);
                    var button = instance.GetComponent<Button>();
                    button.onClick.AddListener(() => { clicked(choiceIndex); });
                    instance.Text = choice.DisplayText;
                    instance.gameObject.SetActive(true);
                    buttons.Add(button);
                }
            }
            else
            {
                if(buttons.Count > 0)
                    cleanupButtons();
            }
            cachedVersion = model.Version;
        }

        private void clicked(int index)
        {            
            selection.EndOffer(index);
            // The buttons are removed right after answering, so a second click cannot send another
            // choice.
            cleanupButtons();
        }

        private void cleanupButtons()
        {
            foreach(var button in buttons)
            {
                // Deactivating hides the button at once, since Destroy only takes effect at the
                // end of the frame.
                button.gameObject.SetActive(false);
                button.onClick.RemoveAllListeners();
                Destroy(button.gameObject);
            }

            buttons.Clear();
        }
    }
}
