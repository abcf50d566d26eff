using System.Collections;

using solnerex.core.data.composition;

using UnityEngine;

namespace cardinal.src.settings {
    /// <summary>
    /// Data container for what will happen when the options menu closes.
    /// </summary>
    public class OptionsMenuReturnData : DataComponent {
        /// <summary> Action to execute when Options dialog closes </summary>
        public IEnumerator PostCloseRoutine { get; set; }

        /// <summary>
        /// Set by nothing shown here.
        /// </summary>
        public bool WaitForPostCloseRoutineChoice;

        /// <summary>
        /// Determines whether or not we should reopen the options dialog
        /// after this particular <see cref="OptionsMenuButton"/> has executed it's action.
        /// </summary>
        public bool Reopen { get; set; }
    }
}
