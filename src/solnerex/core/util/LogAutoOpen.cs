using UnityEngine;

namespace solnerex.core.util
{
    /// <summary>
    /// Tells the debug log whether to open by itself; subclasses decide.
    /// </summary>
    public abstract class LogAutoOpen : MonoBehaviour, IDebugLogOpenControl
    {
        protected abstract bool shouldOpen { get; }

        public bool ShouldOpen { get { return shouldOpen; } }
    }
}
