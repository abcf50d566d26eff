/*
 * Base for drop-down selectables, holding two serialized UnityEvents: one carries the selected
 * index and the other whether the drop-down is open. Subclasses raise them, and the properties
 * expose them without a setter.
 */
using System;
using UnityEngine.Events;
using UnityEngine.UI;

namespace solnerex.core.ui.ugui
{
    public abstract class ComboBox : Selectable
    {
        //we don't expose pre/post events because the events going through ComboBox.IsSelected already contains that information
        [Serializable]
        public class SelectedIndexChanged : UnityEvent<int> { }
        
        [Serializable]
        public class OpenStateChanged : UnityEvent<bool> { }
        
        [UnityEngine.SerializeField] private SelectedIndexChanged _onSelectChanged = new SelectedIndexChanged();
        public SelectedIndexChanged onSelectChanged { get { return this._onSelectChanged; } }
        
        [UnityEngine.SerializeField] private OpenStateChanged _onDropDownChanged = new OpenStateChanged();
        public OpenStateChanged onDropDownChanged { get { return this._onDropDownChanged; } }
    }
}
