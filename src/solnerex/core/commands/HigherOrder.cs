using System;
using System.Collections;

namespace solnerex.core.commands
{
    public static class HigherOrder
    {
        /// <summary>
        /// Runs a new command from the factory each time the previous one ends, for as long as
        /// the coroutine runs.
        /// </summary>
        public static IEnumerator Repeat(Func<IEnumerator> command)
        {
            while (true)
            {
                yield return command();
            }
        }
    }
}
