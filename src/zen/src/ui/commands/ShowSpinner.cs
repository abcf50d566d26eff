using System.Collections;
using solnerex.core.commands;
using UnityEngine;
using zen.src.menus;

namespace zen.src.ui.commands
{
    /// <summary>
    /// Shows the spinner of the given type for the given number of seconds (unscaled time).
    /// </summary>
    public class ShowSpinner : Command
    {
        private readonly float duration;
        private readonly ZenSpinner.Type type;

        public ShowSpinner(float duration, ZenSpinner.Type type)
        {
            this.duration = duration;
            this.type = type;
        }

        protected override IEnumerator execute()
        {
            yield return wait().WithSpinner(type);
        }

        private IEnumerator wait()
        {
            float hideAt = Time.unscaledTime + duration;
            while (Time.unscaledTime < hideAt)
            {
                yield return null;
            }
        }
    }
}
