/*
 * Fills a FlatDialog with one instantiated item for each entry in the subscribed list, placing
 * each item under its matching root, and closes the dialog when an item is chosen.
 * instantiatedCount tracks the live items: it rises as items are created and falls through
 * ItemClosed, and when it reaches zero OnAllItemsClosed fires.
 */
using cardinal.src.dialogs;
using System;
using UnityEngine;

namespace cardinal.src.ui
{
  [RequireComponent(typeof(FlatDialog))]
  public class DialogContentInstantiator : Subscriber<data.SelectOneFromList<data.PrefabDataComponent<data.SelectableListItem>>>
  {
    [SerializeField]
    private Transform tutorialRoot;
    public Transform TutorialRoot { get { return this.tutorialRoot; } }

    private Animator animator;

    private bool Instantiated { get { return instantiatedCount > 0; } }
    private int instantiatedCount = 0;

    [SerializeField]
    protected Transform[] roots;

    private Transform getRoot(int index)
    {
      // With a single root every item goes under it; otherwise item i goes under roots[i].
      if(this.roots.Length == 1)
      {
        return this.roots[0];
      }

      return this.roots[index];
    }

    [SerializeField]
    private UnityEngine.Events.UnityEvent onAllItemsClosed;

    public UnityEngine.Events.UnityEvent OnAllItemsClosed { get { return onAllItemsClosed; } }

    protected override void start()
    {
      base.start();
      animator = GetComponent<Animator>();
      instantiateIfNeeded();
    }

    protected override void modelChanged()
    {
      instantiateIfNeeded();
    }

    private void instantiateIfNeeded()
    {
      // Called from both start and modelChanged, and the first call that sees a model does the
      // work; once ItemClosed brings the count back to zero, a later model change instantiates the
      // list again.
      if(!Instantiated && model != null)
      {
        for(int i = 0; i < model.List.Count; i++)
        {
          model.List[i].Instantiate(getRoot(i)).Initialize(onSelected, i);
          instantiatedCount ++;
        }
        // Hide any unused roots.
        for(int i = instantiatedCount; i < roots.Length; i++)
        {
          roots[i].gameObject.SetActive(false);
        }
      }
      if(animator != null)
      {
        animator.SetInteger("ItemCount", instantiatedCount);
      }
    }

    protected void onSelected(int index)
    {
      // An out-of-range index leaves the selection unchanged, but the dialog still closes.
      if(index >= 0 && index < model.List.Count)
      {
        model.SelectedIndex = index;
      }
      GetComponent<FlatDialog>().Close();
    }

    public void ItemClosed()
    {
      instantiatedCount --;
      if(instantiatedCount == 0)
      {
        onAllItemsClosed.Invoke();
      }
    }

    protected override void onDestroy()
    {
      base.onDestroy();
      onAllItemsClosed.RemoveAllListeners();
    }
  }
}
