namespace solnerex.core.input.compositeModule
{
    using UnityEngine;
    using UnityEngine.EventSystems;

    /// <summary>
    /// An input module made of strategies; it names itself by its TypeIdentifier (for example
    /// "Gamepad"), which CurrentInputModuleType reports as the current input type.
    /// </summary>
    public class CompositeInputModule : BaseInputModule
    {
        [SerializeField]
        private string typeIdentifier = string.Empty;

        public string TypeIdentifier { get { return this.typeIdentifier; } }

        /// <summary>
        /// Whether a selection made while this module is current may stay selected.
        /// </summary>
        [SerializeField]
        private bool allowPersistentSelection;

        public bool AllowPersistentSelection { get { return this.allowPersistentSelection; } }
    }
}
