/*
 * Plays a set sound when a list's selection changes without shrinking. The selection comes from an
 * ItemList when the object has one, and otherwise from a ListSelectionBehavior polled by its
 * version number. The first Update never plays, so the initial selection is silent.
 */
using System.Collections.Generic;
using solnerex.core.layout.itemlist;
using UnityEngine;

public class PlaySoundOnSelect : MonoBehaviour {
    [SerializeField]
    private string sound;
    
    private ListSelectionBehavior oldSelected;
    private IListSelection selected;
    private bool legacySelection;
    private ulong cachedVersion = 0;
    private int cachedCount=0;
    
    private readonly HashSet<object> cachedSelections = new HashSet<object>();

    private bool first = true;
    
    #region UNITY_MESSAGES
    
    /// <summary>
    /// The selection source is chosen once here, and Update reads whichever one it picked.
    /// </summary>
    void Start() {
        ItemList items = GetComponent<ItemList>();
        if (items == null) {
            legacySelection = true;
            oldSelected = GetComponent<ListSelectionBehavior>();
        }
        else {
            legacySelection = false;
            selected = items.Selection;
        }
    }
    
    void Update() {
        if (legacySelection) {
            updateLegacy();
        }
        else {
            update();
        }
    }
    
    private void updateLegacy() {
        if (cachedVersion != oldSelected.Version) {
            cachedVersion = oldSelected.Version;
            // A count that does not drop means a new pick or a swap: going from 1 to 2 or from 1
            // to 1 plays the sound, while going from 2 to 1 stays silent.
            if (cachedCount <= oldSelected.Count && !first) {
                if (!string.IsNullOrEmpty(sound)) {
                    AudioController.Play(sound);
                }
            }
            cachedCount = oldSelected.Count;
        }
        first = false;
    }
    
    private void update() {
        // SetEquals ignores order, so only a different set of items counts as a change; prevCount
        // is saved before the cache is rebuilt.
        if (!cachedSelections.SetEquals(selected.GetSelections())) {
            int prevCount = cachedSelections.Count;
            cachedSelections.Clear();
            cachedSelections.UnionWith(selected.GetSelections());
            if (prevCount <= selected.GetCount() && !first) {
                if (!string.IsNullOrEmpty(sound)) {
                    AudioController.Play(sound);
                }
            }
        }
        first = false;
    }
    #endregion
}
