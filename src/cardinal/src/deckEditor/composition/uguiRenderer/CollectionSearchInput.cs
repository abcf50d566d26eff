/*
 * Debounces the search field. Each edit records the time, and the text is sent as a
 * DeckTextFilterChange command when editing ends or once inputBuffer seconds pass with no further
 * edit.
 */
using solnerex.core.commands;
using solnerex.core.data.composition;
using hydra.deckeditor.commands;
using hydra.deckeditor.data;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.deckEditor.composition.uguiRenderer
{
    /// <summary>
    /// Debounce input, set model on user edited events.
    /// </summary>
    [RequireComponent(typeof(InputField))]
    public class CollectionSearchInput : VersionedSubscriber<DeckTextFilter>
    {
        [SerializeField]
        private float inputBuffer;
        private InputField input;
        /// <summary>
        /// NaN means no unsent edit is pending.
        /// </summary>
        private float lastSearchChange = float.NaN;

        private void Awake()
        {
            input = GetComponent<InputField>();
            input.onValueChanged.AddListener(onSearchChange);
            input.onEndEdit.AddListener(onSearchSubmit);
        }

        private void onSearchSubmit(string text)
        {
            // Clearing the stamp first stops update from sending the same text again.
            lastSearchChange = float.NaN;
            CommandUtil.Execute(new DeckTextFilterChange(Model, input.text));
        }

        private void onSearchChange(string text)
        {
            lastSearchChange=Time.time;
        }

        protected override void update()
        {
            base.update();

            // For example, with inputBuffer 0.5 and an edit at 10.0, the filter is sent on the
            // first frame at or after 10.5.
            if (!float.IsNaN(lastSearchChange) && Time.time >= lastSearchChange + inputBuffer)
            {
                onSearchSubmit(input.text);
            }
        }

        protected override void dirtyUpdate()
        {
            // Model text is copied in only while no edit is pending, so a model refresh cannot
            // overwrite typing that has not been sent.
            if (float.IsNaN(lastSearchChange))
            {
                input.text = Model.SearchQuery ?? string.Empty;
            }
        }
    }
}
