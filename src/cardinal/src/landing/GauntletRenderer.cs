/*
 * Fills one gauntlet tile from a tournament definition. `Awake` blanks the button, title and
 * description text, and disables any `TextLocalizer` on the title and description, since `Start`
 * later writes text to them directly. `Start` looks the definition up by `TournamentID`, so the ID
 * has to be set between `Awake` and `Start`. It then fills in the title, description, optional
 * image and a button label chosen by the tournament's state.
 */
using UnityEngine;
using UnityEngine.UI;
using solnerex.core.localization;
using solnerex.core.tournament;
using solnerex.core.asynctournament;
using solnerex.core.ui.ugui.button;
using cardinal.ui;

namespace cardinal.src.landing
{
  internal class GauntletRenderer : MonoBehaviour
  {
    public TournamentID TournamentID = null;

    [SerializeField]
    private ButtonSkinText buttonText = null;
    [SerializeField]
    private Text Title;
    [SerializeField]
    private Text Description;
    [SerializeField]
    private Image Image;

    private void Awake()
    {
      buttonText.Text = string.Empty;
      Description.text = string.Empty;
      Title.text = string.Empty;

      TextLocalizer localizable = Title.GetComponent<TextLocalizer>();
      if(null != localizable)
      {
        localizable.enabled = false;
      }

      localizable = Description.GetComponent<TextLocalizer>();
      if(null != localizable)
      {
        localizable.enabled = false;
      }
    }

    private void Start()
    { 
      AsyncTournamentsProvider provider = AsyncTournamentsProvider.Find();
      var currentDef = provider.GetTournamentDefinition(TournamentID);
      // An unknown ID leaves the tile with the blank text set in `Awake`.
      if(currentDef != null)
      {
        Title.text = currentDef.Title.DisplayText;
        if(Title.text == string.Empty)
        {
          // An empty display title falls back to the definition's `Name`.
          Title.text = currentDef.Name;
        }
        Description.text = currentDef.Description.DisplayText;

        if(!currentDef.Img.IsEmpty())
        {
          // An `Img` value of "x" loads the sprite at "Gauntlet/subMenuImages/x". If no sprite is
          // found, the current image is kept.
          var sprite = Resources.Load<Sprite>(string.Format("Gauntlet/subMenuImages/{0}", currentDef.Img));
          if (null != sprite)
          {
            this.Image.sprite = sprite;
          }
        }

        // Config buttons
        if (provider.GetTournamentState(currentDef.ID) == States.Closed)
        {
          this.buttonText.Text = L.LT("gauntlet.view");
        }
        else if (provider.IsParticipating(currentDef.ID))
        {
          this.buttonText.Text = L.LT("stories.select.button.continue");
        }
        else
        {
          this.buttonText.Text = L.LT("store.enterButton"); 
        }
      }
    }
  }
}
