/*
 * Button that resets filters by running a ResetFilters command built from the subscriber's data on
 * the CommandExecutor. A busy flag ignores clicks while a reset is running, and the executor is
 * found on first use and then reused.
 */
using System.Collections;
using cardinal.src.deckEditor.composition.filters;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.data.composition;
using hydra.deckeditor.commands;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace cardinal.src.deckEditor.composition.uguiRenderer
{

    [RequireComponent(typeof(Button))]
    public class FilterResetButton : Subscriber
    {
        private Button button;
        private bool busy;
        private CommandExecutor executor;

        [UsedImplicitly]
        public FilterResetButton()
        {
        }

        private void Awake()
        {
            button = gameObject.GetComponentOrThrow<Button>();
            button.onClick.AddListener(onButtonClicked);
        }

        protected virtual void onButtonClicked()
        {
            if (!busy)
            {
                StartCoroutine(requestReset());
            }
        }

        protected IEnumerator requestReset()
        {
            // Set before the first yield and cleared only after the command finishes, so fast
            // repeated clicks start a single reset.
            busy = true;
            if (executor == null)
            {
                executor = Finder.FindOrThrow<CommandExecutor>();
            }

            var reset = new ResetFilters(data);
            yield return executor.Execute(reset);
            busy = false;
        }
    }
}
