/*
 * Runs the landing-scene part of the profile tutorial. The funnel is active when the landing
 * feature is unlocked on the account and the ShowProfileTutorial preference is on.
 * CheckForTutorial then activates packDoinker, turns off raycasting on the tutorial root and shows
 * an animated prompt with voiceover, and it returns whether it did so. SetButtonStatusesFromFunnel
 * separately disables the listed buttons, the feature buttons and any anonymous social button.
 * FadeOut closes the prompt if one was created.
 */
using System.Collections.Generic;
using cardinal.preferences;
using cardinal.src.account;
using solnerex.core;
using solnerex.core.account;
using solnerex.core.commands;
using cardinal.src.social;
using cardinal.src.tutorials;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.landing {
  class LandingFunnelToProfileTutorial : MonoBehaviour {
    [SerializeField]
    private AnimatedPrompt profileTutorialPrompt;

    [SerializeField]
    private RectTransform tutorialRoot;

    [SerializeField]
    private GameObject packDoinker;

    [SerializeField]
    private List<Button> buttonsToDisable;

    [SerializeField]
    private solnerex.core.switchboard.DisableFeatureButton[] disableFeatureButtons;
    [SerializeField]
    private Lockable3DFeatureButton[] lockable3DFeatureButtons;
    private AnimatedPrompt tutorialDialog;

    /// <summary>
    /// Re-evaluated on every access; it throws if no AccountProvider can be found.
    /// </summary>
    bool inProfileTutorialFunnel {
      get { return !Finder.FindOrThrow<AccountProvider>().Account.GetOne<FeatureLocks>().LandingSceneLocked && Prefs.ShowProfileTutorial.Get().Get(); }
    }

    public bool CheckForTutorial() {
      bool didSetupTutorialPrompt;
      if (inProfileTutorialFunnel) {
        didSetupTutorialPrompt = true;
        packDoinker.SetActive(true);
        // With its GraphicRaycaster disabled, UI under the tutorial root no longer receives
        // pointer clicks.
        tutorialRoot.GetComponent<GraphicRaycaster>().enabled = false;
        // The instance is kept so FadeOut can close it later.
        tutorialDialog = GameObjectUtil.Instantiate(profileTutorialPrompt, tutorialRoot);
        showPrompt(tutorialDialog);
      } else {
        didSetupTutorialPrompt = false;
      }

      return didSetupTutorialPrompt;
    }

    // disables profile, shop and decks buttons while in landing funnel
    public void SetButtonStatusesFromFunnel() {
      if (inProfileTutorialFunnel) {
        foreach (var button in buttonsToDisable) {
          button.interactable = false;
        }
        // These are turned off by disabling the components, while the listed Buttons are made
        // non-interactable.
        foreach (var button in disableFeatureButtons) {
          button.enabled = false;
        }
        foreach (var button in lockable3DFeatureButtons) {
          button.enabled = false;
        }

        // The anonymous social button is optional, and nothing happens when it or its Button is
        // missing.
        var anonSocialButton = Finder.TryFind<src.social.AnonymousSocialButton>();
        if(anonSocialButton != null)
        {
          var button = anonSocialButton.GetComponent<Button>();
          if (button != null)
            button.interactable = false;
        }
      }
    }

    private void showPrompt(AnimatedPrompt tutorialDialog) {
      var tag = "tutorial.profile.VO1";
      // The prompt uses the VO tag as its text, plays voiceover and stays open until FadeOut
      // closes it.
      var props = new AnimatedPrompt.Model {
        Text = tag,
        HasVO = true,
        AutoClose = false,
      };
      tutorialDialog.Show(props);
    }

    public void FadeOut() {
      // Does nothing when CheckForTutorial did not create a prompt.
      if (tutorialDialog != null) {
        tutorialDialog.Close();
      }
    }
  }
}
