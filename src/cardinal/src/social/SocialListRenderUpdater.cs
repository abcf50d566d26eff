/*
 * Base for a collapsible social list section. Subclasses supply the ordered items, and this class
 * pushes them into an ItemList whenever the versioned model changes. The header toggle drives the
 * Expand animator flag, and its state is mirrored into FriendsListsViewModel under a per-list ID.
 * Updates that arrive while the section is collapsed light an alert icon, and selecting the
 * section clears it.
 */
using UnityEngine;
using UnityEngine.UI;
using solnerex.core;
using cardinal.src.social.data;
using System.Collections.Generic;
using solnerex.core.layout.itemlist;

namespace cardinal.src.social {
  public abstract class SocialListRenderUpdater<T, TLookup> : VersionedSubscriber<TLookup>
    where T : solnerex.core.data.composition.DataComponent
    where TLookup : solnerex.core.data.composition.ListLookup<T> {
    [SerializeField]
    private Animator Animator;
  
    [SerializeField]
    private Toggle toggle;
  
    [SerializeField]
    private Image alert;
  
    [SerializeField]
    private ItemList itemList;
  
    private bool isHeaderShown = true;
    
    [SerializeField]
    private string expandAnimParam = "Expand";
    
    [SerializeField]
    private string headerShownAnimParam = "HeaderShown";

    
    private FriendsListsViewModel friendsListsViewModel;
    private IList<T> orderedList;
    private bool isInitialized;
  
    protected SocialListRenderUpdater() {}
    
    /// <summary>
    /// Assigning a different value triggers a full dirtyUpdate; assigning the current value does
    /// nothing.
    /// </summary>
    public bool IsHeaderShown {
      get {
        return isHeaderShown;
      }
      set {
        if (isHeaderShown != value) {
          isHeaderShown = value;
  
          dirtyUpdate();
        }
      }
    }

    private void Awake()
    {
      Finder.FindOrThrow(out friendsListsViewModel);
    }
    
    protected override void onEnable()
    {
      base.onEnable();
      
      var friendsListID = getFriendsListID();

      dirtyUpdate();
      
      

      // Ensure that the animator is updated. 
      Animator.SetBool(expandAnimParam, toggle.isOn);
    }

    protected override void dirtyUpdate() {
      // No model means an emptied item list and a collapsed section.
      if (model == null) {
        clearDisplayedRenderers();
        Animator.SetBool(expandAnimParam, false);
        return;
      }

      orderedList = getOrderedList();
      
      // isInitialized stops the very first refresh from raising the alert, while later refreshes
      // that happen while collapsed do raise it.
      if (!toggle.isOn && isInitialized) {
        alert.gameObject.SetActive(true);
      }
      
      friendsListsViewModel.SetListToggleState(getFriendsListID(), toggle.isOn);
      
      itemList.SetData(orderedList);
      
      if(!isInitialized) {
        isInitialized = true;
      }
    }

    public void HandleSelectedStateChanged(bool isSelected) {
      Animator.SetBool(headerShownAnimParam, isSelected);
      
      // Data is re-pushed only when expanding. orderedList is whatever the last dirtyUpdate
      // computed, or null before the first one.
      if(isSelected) {
        itemList.SetData(orderedList);
      }

      Animator.SetBool (expandAnimParam, isSelected);
      
      // Selecting or deselecting always dismisses a visible alert.
      if(alert.gameObject.activeInHierarchy) {
        alert.gameObject.SetActive(false);
      }
      
      friendsListsViewModel.SetListToggleState(getFriendsListID(), isSelected);
    }

    private void clearDisplayedRenderers() {

      itemList.SetData(null);
    }

    /// <summary>
    /// Defaults to the GameObject's name, so two sections with the same name share one toggle state
    /// unless a subclass overrides this.
    /// </summary>
    protected virtual string getFriendsListID()
    {
      return name;
    }

    protected abstract IList<T> getOrderedList();
  }
}
