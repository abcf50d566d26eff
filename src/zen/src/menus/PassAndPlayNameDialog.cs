/*
 * Lets up to four local players enter names and choose who takes part before starting an offline
 * match. Show fills each name field from saved preferences and hooks the seat toggles; Hide
 * unhooks them. The toggle handler keeps at least two seats selected by locking the ticked toggles
 * once only two remain. GoToGame saves every name field, then, once per showing, collects the
 * names of the selected seats, using a default label for a blank one, and starts the match behind
 * a spinner.
 */
using System.Linq;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using solnerex.core;
using solnerex.core.commands;
using zen.src.preferences;
using zen.src.match.offlinePlay;

namespace zen.src.menus
{
  public class PassAndPlayNameDialog : DialogRenderer
  {
    [SerializeField]
    InputField[] names = null;
    [SerializeField]
    Toggle[] toggles = null;
    [SerializeField]
    Toggle expansionToggle = null;

    bool goingToGame = false;

    public override IEnumerator Show()
    {
      // Cleared on each showing, so repeated presses of the start button after the first start no
      // further match until the dialog is shown again.
      goingToGame = false;
      for (var i=0; i < names.Length; i++)
      {
        names[i].text = GetSavedUsernameForSlot(i);
      }

      for (var i=0; i < toggles.Length; i++)
      {
        toggles[i].onValueChanged.AddListener(ToggleValueChanged);
      }
      return base.Show();
    }

    public override void Hide()
    {
      base.Hide();
      for (var i=0; i < toggles.Length; i++)
      {
        toggles[i].onValueChanged.RemoveListener(ToggleValueChanged);
      }
    }

    public void GoToGame()
    {
      // Runs before the guard, so names are saved on every press; it reads four entries and so
      // needs at least four name fields.
      SaveUsernamesForSlot(names.Select(x => x.text).ToArray());
      if (!goingToGame)
      {
        goingToGame = true;
        var defaultNames = new[] { "Player One", "Player Two", "Player Three", "Player Four" };
        var namesList = new System.Collections.Generic.List<string>();
        for (var i=0; i < names.Length; i++)
        {
          // Names and toggles are paired by index, and the default labels cover at most four
          // seats.
          if (toggles[i].isOn)
          {
            if (!string.IsNullOrEmpty(names[i].text))
            {
              namesList.Add(names[i].text);
            }
            else
            {
              namesList.Add(defaultNames[i]);
            }
          }
        }
        // The player count is the number of ticked toggles, which matches the names collected
        // above when both arrays have the same length.
        CommandUtil.Execute(new StartOfflineMatch(toggles.Count((a) => a.isOn), namesList.ToArray(), false, 1, expansionToggle.isOn).WithSpinner());
      }
    }

    string GetSavedUsernameForSlot(int index)
    {
      switch (index)
      {
        case 0:
          // A missing value becomes an empty string, so the field shows blank.
          return Prefs.RememberedPassAndPlayUser1.Get().Get() ?? "";
        case 1:
          return Prefs.RememberedPassAndPlayUser2.Get().Get() ?? "";
        case 2:
          return Prefs.RememberedPassAndPlayUser3.Get().Get() ?? "";
        case 3:
          return Prefs.RememberedPassAndPlayUser4.Get().Get() ?? "";
      }
      return "";
    }

    public void ToggleValueChanged(bool enabled)
    {
      var interactableCount = 0;
      for (var i = 0; i < toggles.Length; i++)
      {
        if (toggles[i].isOn)
        {
          interactableCount++;
        }
      }
      Debug.Log(interactableCount);
      for (var i = 0; i < toggles.Length; i++)
      {
        // A toggle that is off always stays clickable, while a ticked one is locked when two or
        // fewer are ticked; with three ticked all can change, and after one is cleared the
        // remaining two lock.
        toggles[i].interactable = !toggles[i].isOn || interactableCount > 2;
      }
    }

    void SaveUsernamesForSlot(string[] names)
    {
      Prefs.RememberedPassAndPlayUser1.Set(names[0]);
      Prefs.RememberedPassAndPlayUser2.Set(names[1]);
      Prefs.RememberedPassAndPlayUser3.Set(names[2]);
      Prefs.RememberedPassAndPlayUser4.Set(names[3]);
    }
  }
}
