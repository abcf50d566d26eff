using System;
using System.Collections;

namespace solnerex.core.commands
{
    /// <summary>
    /// Waits a frame at a time for as long as the condition holds; a condition that is false at
    /// the start ends it at once.
    /// </summary>
    public class While : Command
    {
        private readonly Func<bool> condition;

        public While(Func<bool> condition)
        {
            this.condition = condition;
        }

        protected override IEnumerator execute()
        {
            while (condition())
            {
                yield return null;
            }
        }
    }
}
