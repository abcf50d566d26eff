/*
 * Holds how the deck editor should open: a collection deck to edit or an adventure draft mode,
 * plus the scene to exit to and whether a draft pick is in progress.
 */
using cardinal.adventure;
using solnerex.core;
using solnerex.core.data.providers;
using solnerex.core.deck;

public class EditDeckProvider : DataProvider
{
  public DeckEditorModes Mode { get; private set; }
  public DeckID DeckID { get; private set; }

  public void ConfigureForAdventure(AdventureModes mode, bool isPicking)
  {
    // An adventure mode with no case here leaves Mode unchanged; DeckID is always cleared.
    switch (mode)
    {
      case AdventureModes.Quest:
        Mode = DeckEditorModes.Quest;
        break;
      case AdventureModes.Conquest:
        Mode = DeckEditorModes.Conquest;
        break;
      case AdventureModes.Chaos:
        Mode = DeckEditorModes.Chaos;
        break;
    }
    DeckID = null;
    IsDraftPicking = isPicking;
  }

  public void ConfigureForDeck(DeckID deck)
  {
    Mode = DeckEditorModes.Collection;
    DeckID = deck;
    IsDraftPicking = false;
  }

  public cardinal.SceneName SceneToExitTo { get; set; }
  public bool IsDraftPicking { get; set; }
}
