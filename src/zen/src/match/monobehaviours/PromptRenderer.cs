/*
 * Runs an on-screen prompt panel with text, a skip button, a hide toggle and optional yes/no
 * buttons. Show, or ShowChoice, which calls Show and then wires yes/no, sets the text and stores
 * the hide, show and skip callbacks. It then uses ConfigureByType for the panel height and
 * skip-button visibility. HideClicked swaps between the two callbacks and tweens the panel between
 * showYPos and targetHiddenYPos. Hide clears the animator's active bool and deactivates the panel
 * once the Off state is reached or two seconds pass. Button listeners are added in Start and
 * removed in OnDestroy.
 */
using UnityEngine;
using System.Collections;
using solnerex.core;
using solnerex.core.match;
using solnerex.core.match.selection;
using U = UnityEngine.UI;
using Vec3 = UnityEngine.Vector3;
using zen.data;
using zen.src.match.selection.components;
using solnerex.core.commands;
using System.Collections.Generic;

namespace zen.src.match.monobehaviours {
  public class PromptRenderer : MonoBehaviour {

    public enum PromptType {
      Dedication,
      DedicationColor,
      Exchange,
      Discard,
      Pavilion,
      EmperorDedicationChoice,
      RotateATile,
      RotateATileOrientation,
      FavorToHonor,
      EndOfTurnDedicationChoice,
      EmperorExchangeChoice
    }

    [System.Serializable]
    public class PromptPosition {
      public PromptType type = PromptType.Dedication;
      public float yPos = 290f;
    }

    [SerializeField]
    private Animator animator = null;
    [SerializeField]
    private U.Text promptText = null;
    [SerializeField]
    private U.Button skipButton = null;
    [SerializeField]
    private U.Button hideButton = null;
    [SerializeField]
    private U.Button yesButton = null;
    [SerializeField]
    private U.Button noButton = null; 
    [SerializeField]
    private U.Text hideButtonText = null;
    [SerializeField]
    private U.Text yesButtonText = null;
    [SerializeField]
    private U.Text noButtonText = null;
    [SerializeField]
    private RectTransform positionOverrideTarget = null;
    [SerializeField]
    private float targetHiddenYPos = 450f;
    [SerializeField]
    private AnimationCurve hideCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
    [SerializeField]
    private AnimationCurve showCurve = new AnimationCurve(new Keyframe(1f, 0f), new Keyframe(0f,1f));
    [SerializeField]
    private List<PromptPosition> positionOverride = new List<PromptPosition>();

    private Selection selection;
    private ZenSelectionNodeCommandFactory commandFactory;

    private System.Action HideAction;
    private System.Action ShowAction;
    private System.Action SkipAction;
    private string unhideText;

    private bool ShowingLake = false;
    /// <summary>
    /// Written by ConfigureByType whenever a type has a matching entry. It is the y that
    /// TweenToHide treats as the shown position.
    /// </summary>
    private float showYPos = 290f;

    System.Action confirm = null;
    System.Action deny = null;

    private void Start() {
      selection = Finder.FindOrThrow<Selection>();
      commandFactory = Finder.FindOrThrow<ZenSelectionNodeCommandFactory>();
      skipButton.onClick.AddListener(SkipClicked);
      hideButton.onClick.AddListener(HideClicked);
      yesButton.onClick.AddListener(YesClicked);
      noButton.onClick.AddListener(NoClicked);
    }

    private void OnDestroy() {
      yesButton.onClick.RemoveListener(YesClicked);
      noButton.onClick.RemoveListener(NoClicked);
      skipButton.onClick.RemoveListener(SkipClicked);
      hideButton.onClick.RemoveListener(HideClicked);
    }

    public void SkipClicked() {
      if(SkipAction != null) {
         SkipAction();
      } else {
        // Without a SkipAction, keeps cancelling the current offer until there is none or it may
        // not be cancelled.
        while(selection.CurrentOffer != null && selection.CurrentOffer.MayCancel) {
          selection.CurrentOffer.Cancel();
        }
      }
      CommandUtil.Execute(new DelayCommand(1.1f).WithBlockingInputContext());
    }

    public void HideClicked() {
      // The button is visible whenever a hide callback exists, but a click does nothing unless a
      // show callback was also supplied.
      if(HideAction != null && ShowAction != null) {
        ShowingLake = !(ShowingLake);
        if(ShowingLake) {
          HideAction();
        } else {
          ShowAction();
        }
        // While hidden, the label shows the type's unhideText. Types with no case setting it keep
        // the text from the previous prompt.
        hideButtonText.text = ShowingLake == true ? unhideText : "Show Lake";
        StartCoroutine(TweenToHide(ShowingLake));
        CommandUtil.Execute(new DelayCommand(1.1f).WithBlockingInputContext());
      }
    }

    public void YesClicked() { 
      // The yes and no buttons are only activated by ShowChoice when the matching callback is
      // non-null, and Show deactivates them again.
      confirm();
    }

    public void NoClicked() {
      deny();
    }

    private IEnumerator TweenToHide(bool hide) {
      float start = Time.time;
      float pos;
      // The time since start feeds the curve directly, and Mathf.Lerp clamps the value to 0..1.
      // With the default hideCurve, 0.5 s gives 0.5, so a showYPos of 290 and a hidden y of 450
      // put the panel at 370. The default showCurve runs from 1 back to 0 over one second.
      while(Time.time < start + (hide ? AnimationCurveUtil.Duration(hideCurve) : AnimationCurveUtil.Duration(showCurve))) {
        pos = hide ? hideCurve.Evaluate(Time.time - start) : showCurve.Evaluate(Time.time - start);
        positionOverrideTarget.anchoredPosition = new Vector2(positionOverrideTarget.anchoredPosition.x,
            Mathf.Lerp(showYPos, targetHiddenYPos, pos));
        yield return null;
      }
    }

    private void ConfigureByType(PromptType type) {
      // Types without an entry leave both the current position and showYPos as they were.
      foreach(var pos in positionOverride) {
        if(pos.type == type) {
          positionOverrideTarget.anchoredPosition = new Vector2(positionOverrideTarget.anchoredPosition.x, pos.yPos);
          showYPos = pos.yPos;
          break;
        }
      }
      // Each new prompt starts in the shown state, so the toggle label is reset.
      hideButtonText.text = "Show Lake";
      switch(type) {
        case PromptType.Dedication:
        case PromptType.DedicationColor:
          unhideText = "Show Dedications";
          skipButton.gameObject.SetActive(true);
          break;
        case PromptType.Exchange:
        case PromptType.EmperorExchangeChoice:
          unhideText = "Show Supply";
          skipButton.gameObject.SetActive(true);
          break;
        case PromptType.RotateATile:
        case PromptType.FavorToHonor:
          unhideText = "Show Choice";
          skipButton.gameObject.SetActive(true);
          break;
        case PromptType.RotateATileOrientation:
          skipButton.gameObject.SetActive(true);
          break;
        case PromptType.Discard:
          skipButton.gameObject.SetActive(false);
          break;
        case PromptType.Pavilion:
        case PromptType.EmperorDedicationChoice:
        case PromptType.EndOfTurnDedicationChoice:
          skipButton.gameObject.SetActive(false);
          break;
      }
    }

    public void UpdatePromptText(string prompt) {
      promptText.text = prompt;
    }

    public void ShowChoice(string prompt, PromptType type, System.Action confirm, System.Action deny, string confirmString, string denyString, System.Action hideAction = null, System.Action showAction = null, System.Action skipAction = null) {
      Show(prompt, type, hideAction, showAction, skipAction);
      this.confirm = confirm;
      this.deny = deny;
      yesButtonText.text = confirmString;
      noButtonText.text = denyString;
      yesButton.gameObject.SetActive(confirm != null);
      noButton.gameObject.SetActive(deny != null);
    }

    public void Show(string prompt, PromptType type, System.Action hideAction = null, System.Action showAction = null, System.Action skipAction = null) {
      // Clearing yes/no first means a plain Show removes buttons left by an earlier ShowChoice.
      yesButton.gameObject.SetActive(false);
      noButton.gameObject.SetActive(false);

      animator.gameObject.SetActive(true);
      animator.SetBool("active", true);
      promptText.text = prompt;
      ConfigureByType(type);
      HideAction = hideAction;
      ShowAction = showAction;
      SkipAction = skipAction;
      hideButton.gameObject.SetActive(HideAction != null);
      // A supplied show callback runs immediately and ShowingLake resets, so the next toggle hides
      // again.
      if(ShowAction != null) {
        ShowAction();
        ShowingLake = false;
      }
    }

    public Coroutine Hide() {
      // Returns null when the panel is already inactive or its active bool is already off, so
      // repeat calls start no second routine.
      if(animator.gameObject.activeInHierarchy &&
          animator.GetBool("active")) {
        animator.SetBool("active", false);
        return CommandUtil.Execute(DisableObject(animator, "Off").WithBlockingInputContext());
      } else
        return null;
    }

    /// <summary>
    /// Polls layer 0 each frame until its state is named targetState, giving up after two seconds.
    /// It deactivates the animator's object either way.
    /// </summary>
    private IEnumerator DisableObject(Animator animator, string targetState) {
      var timeout = Time.time + 2f;
      while(!animator.GetCurrentAnimatorStateInfo(0).IsName(targetState) && (Time.time < timeout)) {
        yield return null;
      }
      animator.gameObject.SetActive(false);
    }
  }
}
