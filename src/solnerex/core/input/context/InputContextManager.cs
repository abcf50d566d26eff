namespace solnerex.core.input.context
{
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// Sits beside the EventSystem and keeps the stack of input contexts. The last pushed context
    /// that is still there is the active one.
    /// </summary>
    public class InputContextManager : MonoBehaviour
    {
        private readonly List<InputContext> contexts = new List<InputContext>();

        public InputContext ActiveContext
        {
            get { return contexts.Count == 0 ? null : contexts[contexts.Count - 1]; }
        }

        public void PushContext(InputContext context)
        {
            contexts.Add(context);
        }

        /// <summary>
        /// Removes this context wherever it is in the stack, not only from the top.
        /// </summary>
        public void RemoveContext(InputContext context)
        {
            contexts.Remove(context);
        }
    }
}
