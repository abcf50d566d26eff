/*
 * Opens a draft of the adventure's selected mode when the button wakes, then flips the button
 * between shown and hidden each time it is clicked or closed. animateChanges does the flip as a
 * coroutine. Three flags shared by every caller keep flips in order: a request waits while an
 * animation runs, and a further request that arrives while one is already waiting is dropped.
 * isShowing changes only after the animator reaches the target idle state.
 */
using System.Collections;
using cardinal;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.ui.ugui.tooltips;
using hydra.deckeditor.commands;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class ViewAdventureDeckButton : MonoBehaviour
{
  [SerializeField]
  private Animator animator;
  [SerializeField]
  private StringTooltipSource tooltip;

  private bool isShowing;
  private bool isAnimating;
  private bool isChangeWaiting;

  private string showState = "ShowIdle";
  private string hideState = "HideIdle";

  private string showTrigger = "show";
  private string hideTrigger = "hide";

  private void Awake()
  {
    AdventureProvider adventure = AdventureProvider.Find();

    Finder
      .FindOrThrow<CommandExecutor>()
      .Execute(new EditDraft(adventure.SelectedMode.Value, SceneName.Adventure, false));
  }

  private void Start()
  {
    var button = GameObjectUtil.GetComponentOrThrow<Button>(gameObject);
    button.onClick.AddListener(handleButtonClick);
  }

  private void handleButtonClick()
  {
    CommandUtil.Execute(animateChanges());
  }

  /// <summary>
  /// Does nothing when hidden or mid-animation; otherwise runs the hide flip and waits for it to
  /// finish.
  /// </summary>
  public IEnumerator close()
  {
    if (isShowing
        && !isAnimating)
    {
      yield return CommandUtil.Execute(animateChanges());
    }
  }

  private IEnumerator animateChanges()
  {
    string targetState = string.Empty;
    //Wait for the current animation to complete.
    //	Allows us to queue two consecutive animations from different entities.
    if (isChangeWaiting)
    {
      // Only one request can wait behind the running animation, so a third rapid click is
      // discarded.
      yield break;
    }

    isChangeWaiting = true;

    while (isAnimating)
    {
      yield return null;
    }

    isChangeWaiting = false;
    isAnimating = true;

    //Swap out the button flip animation
    if (isShowing)
    {
      animator.SetTrigger(hideTrigger);
      targetState = hideState;
      // The tooltip is shown again while hidden and cleared while shown.
      tooltip.TooltipString = "adventure.tooltip.viewDeck";
    }
    else
    {
      yield return null;
      animator.SetTrigger(showTrigger);
      targetState = showState;
      tooltip.TooltipString = string.Empty;
    }

    //Wait for animation to complete
    while (!animator.GetCurrentAnimatorStateInfo(0).IsName(targetState))
    {
      yield return null;
    }

    isAnimating = false;
    isShowing = !isShowing;
  
  }

}
