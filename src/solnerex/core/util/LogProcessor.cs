/*
 * Base for components on a LogDispatcher's object that may rewrite each log entry in place.
 */
using UnityEngine;
namespace solnerex.core.util
{
    [RequireComponent(typeof(LogDispatcher))]
    public abstract class LogProcessor : MonoBehaviour
    {
        public abstract void ProcessLog(ref string logString, ref string stackTrace, ref LogType type);
    }
}
