using System;
using System.Collections;

namespace solnerex.core.commands
{
    /// <summary>
    /// Waits a frame at a time until the condition holds; a condition that is true at the start
    /// ends it at once.
    /// </summary>
    public class Until : Command
    {
        private readonly Func<bool> condition;

        public Until(Func<bool> condition)
        {
            this.condition = condition;
        }

        protected override IEnumerator execute()
        {
            while (!condition())
            {
                yield return null;
            }
        }
    }
}
