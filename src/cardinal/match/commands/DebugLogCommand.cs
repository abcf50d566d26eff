/*
 * Writes one message to the Unity console at a chosen severity when the command runs, and finishes
 * in that same step without waiting on any later frame.
 */
using System.Collections;
using System.Collections.Generic;
using cardinal.match;
using UnityEngine;

namespace cardinal.match.commands
{
    public class DebugLogCommand : solnerex.core.commands.Command
    {
        public enum Level
        {
            Log,
            Warning,
            Error
        }

        private readonly string msg;
        private readonly Level level;

        /// <summary>
        /// Leaves level at its default, Log, because Log is the enum's first member.
        /// </summary>
        public DebugLogCommand(string msg)
        {
            this.msg = msg;
        }

        public DebugLogCommand(string msg, Level level)
        {
            this.msg = msg;
            this.level = level;
        }
        
        protected override IEnumerator execute()
        {
            switch (level)
            {
                case Level.Log:
                    Debug.Log(msg);
                    break;
                case Level.Warning:
                    Debug.LogWarning(msg);
                    break;
                case Level.Error:
                    Debug.LogError(msg);
                    break;
            }
            // The log call happens on the first MoveNext, and the coroutine ends right after it.
            yield break;
        }
    }
}
