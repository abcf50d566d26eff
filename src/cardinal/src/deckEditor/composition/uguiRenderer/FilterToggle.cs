/*
 * Base for toggles that flip one enum value in an EnumFilter model. It runs a ToggleEnumFilter
 * command through the command executor, and only one request runs at a time.
 */
using System.Collections;
using solnerex.core;
using solnerex.core.commands;
using hydra.deckeditor.data;
using hydra.deckeditor.commands;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.deckEditor.composition.uguiRenderer
{
    public abstract class FilterToggle<T, V> : VersionedSubscriber<T> where T : EnumFilter<V> where V : struct
    {
        [SerializeField]
        protected V ButtonValue = default(V);

        private CommandExecutor executor;

        protected void requestToggle()
        {
            if (!busy)
            {
                StartCoroutine(requestToggleCoroutine());
            }
        }

        protected bool busy { get; private set; }

        private IEnumerator requestToggleCoroutine()
         {
            // Set before the command runs and cleared only when the coroutine resumes after the
            // yielded Execute result, so requestToggle drops calls in between.
            busy = true;
            if (executor == null)
            {
                executor = Finder.FindOrThrow<CommandExecutor>();
            }

            yield return executor.Execute(new ToggleEnumFilter<V>(Model, ButtonValue));
            busy = false;
        }
    }
}
