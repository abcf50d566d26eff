/*
 * Sets up the deck editor scene. On start it picks a model and a validator from the
 * EditDeckProvider mode: either an editable collection deck or an adventure draft. It publishes
 * the model's composition through the SubscriptionProvider, waits for the filter tabs, and then
 * runs the intro command. The scene also passes IDeckValidator and IDeckEditorTutorial calls on to
 * the chosen validator and tutorial, so other code only has to find this one object. Scene change
 * requests go through a PreExit sequence, which can deny the exit; if it doesn't, the scene raises
 * the click shield and drops its endorser subscription.
 */
using System.Collections;
using cardinal.adventure;
using cardinal.preferences;
using cardinal.src.card;
using cardinal.src.deckBuilder.commands;
using cardinal.src.scenes.transitions.scenetransitions;
using cardinal.src.social.data;
using cardinal.src.social.provider.components;
using solnerex.core;
using solnerex.core.archetypes;
using solnerex.core.collection;
using solnerex.core.commands;
using solnerex.core.data.providers;
using solnerex.core.deck;
using solnerex.core.endorsement;
using hydra.deckeditor;
using hydra.deckeditor.tutorials;
using hydra.deckbuilder;
using UnityEngine;

/// <summary>
/// Both tutorial components are required because initModel fetches them with GetComponent and
/// starts one of them directly.
/// </summary>
[RequireComponent(
  typeof(SubscriptionProvider),
  typeof(NewDeckTutorial),
  typeof(ModifyDeckTutorial))]
public class DeckEditScene : MonoBehaviour, IDeckEditorTutorial, IDeckValidator, IRequestHandler<SceneChangeRequest>
{
  [SerializeField]
  private DeckEditorEffects effects;
  [SerializeField]
  private string moveFromDeckSound = "Db_tiledrop";
  [SerializeField]
  private string moveToDeckSound = "Db_tiledrop";
  public string MoveFromDeckSound { get { return moveFromDeckSound; } }
  public string MoveToDeckSound { get { return moveToDeckSound; } }

  public DeckEditorEffects Effects { get { return effects; } }

  [SerializeField]
  private float initialFilterDelayTime = 0.1f;

  [SerializeField]
  private TriggeredInstantiator filterTabsInstantiator;
  private SubscriptionProvider subscriptionProvider;
  public IDeckEditorModel Model { get; private set; }
  public IDeckEditorTutorial Tutorial { get; private set; }
  public IDeckValidator Validator { get; private set; }
  private EditDeckProvider provider;
  private CommandExecutor executor;
  private UpdateSocialStatus socialStatus;

  /// <summary>
  /// True only for a collection model whose TotalDeckCount is below 1, for example 0; draft models
  /// always give false.
  /// </summary>
  public bool IsNewDeck { get { return Model is EditDeckFromCollection && ((EditDeckFromCollection)Model).TotalDeckCount < 1; } }

  private void Awake()
  {
    // Fetched in Awake so it exists before initModel, called from Start, assigns its Data.
    subscriptionProvider = GameObjectUtil.GetComponentForced<SubscriptionProvider>(gameObject);
  }

  private IEnumerator Start()
  {
    Finder.FindOrThrow<SceneChangeEndorser>().Subscribe(this);
    // Social status must be found before initModel, which sets its RichStatusOverride in the draft
    // modes.
    Finder.FindOrThrow(out socialStatus);
    executor = Finder.FindOrThrow<CommandExecutor>();
    // initModel reads Mode and DeckID from this provider, so it has to be fetched first.
    provider = DataProvider.Get<EditDeckProvider>();
    initModel();
    // Waits one frame at a time until the filter tabs are instantiated. It stops early if there is
    // no instantiator, or if the published composition already carries DraftData.
    while (filterTabsInstantiator != null && !filterTabsInstantiator.Instantiated && !subscriptionProvider.Data.Has<DraftData>())
    {
      yield return null;
    }
    // A further fixed pause, 0.1 seconds by default. The intro only runs after the
    // ChangeSceneIntro command's coroutine has finished.
    yield return new WaitForSeconds(initialFilterDelayTime);
    yield return executor.Execute(new ChangeSceneIntro());
    intro();
  }

  private void OnDestroy()
  {
    // Resets the override that the draft modes set, so the drafting status does not outlive the
    // scene.
    socialStatus.RichStatusOverride = RichStatus.NONE;
    Finder.FindOrThrow<SceneChangeEndorser>().Unsubscribe(this);
  }

  private void initModel()
  {
    var pool = Finder.FindOrThrow<Archetypes>();
    if (provider.Mode == DeckEditorModes.Collection)
    {
      var decks = Finder.FindOrThrow<Decks>();
      var collection = DataProvider.Get<Collection>();
      DeckComponent deck = null;
      // With no DeckID, or an ID missing from decks.All, deck stays null. Load then receives null,
      // and the tutorial choice below treats that as a new deck.
      if (provider.DeckID != null)
      {
        decks.All.TryGetValue(provider.DeckID, out deck);
      }
      var constants = DeckConstants.Default;
      var permissions = (deck != null ? deck.TryGetOne<DeckPermissionsData>() : null);
      var edm = new EditDeckFromCollection(pool, collection, constants, permissions, this, decks);
      edm.Load(deck);
      Model = edm;
      Validator = new DefaultDeckValidator(constants, edm, Finder.FindOrThrow<HydraSessionOptions>());

      // At most one tutorial starts: the new-deck one when there is no deck, the modify one for an
      // existing deck, each only if its preference is on. Otherwise Tutorial stays null.
      if (deck == null && Prefs.ShowNewDeckTutorial)
      {
        var tut = gameObject.GetComponent<NewDeckTutorial>();
        Tutorial = tut;
        tut.StartTutorial();
      }
      else if (deck != null && Prefs.ShowDeckModTutorial)
      {
        var tut = gameObject.GetComponent<ModifyDeckTutorial>();
        Tutorial = tut;
        tut.StartTutorial();
      }
    }
    else if (provider.Mode == DeckEditorModes.Quest || provider.Mode == DeckEditorModes.Conquest || provider.Mode == DeckEditorModes.Chaos)
    {
      // Draft modes build their model from the selected adventure and use a validator that allows
      // every change.
      var advProv = AdventureProvider.Find();
      var draftModel = new AdventureDraftModel(provider, pool, advProv.SelectedAdventure);
      Model = draftModel;
      Validator = new hydra.adventure.AllowAllDeckValidator();

      // Quest drafting shows the solo status; Conquest and Chaos both show the versus status.
      if (draftModel.CurrentMode == DeckEditorModes.Quest)
      {
        socialStatus.RichStatusOverride = RichStatus.DraftingASoloArenaDeck;
      }
      else
      {
        socialStatus.RichStatusOverride = RichStatus.DraftingAVersusArenaDeck;
      }
    }

    // This composition is the data that the waiting loop in Start checks for DraftData.
    subscriptionProvider.Data = Model.Composition;
  }

  private void intro()
  {
    if (Model is AdventureDraftModel)
    {
      ((AdventureDraftModel)Model).PlayIntro();
    }
  }

  public static DeckEditScene Find()
  {
    return Finder.FindOrThrow<DeckEditScene>();
  }

  /// <summary>
  /// With no tutorial the coroutine is null, which DeckTextFilterChange reads as nothing to wait
  /// for.
  /// </summary>
  void IDeckEditorTutorial.EndorseRequest(DeckEditorRequest request, out Coroutine coroutine)
  {
    if (Tutorial == null)
    {
      coroutine = null;
    }
    else
    {
      Tutorial.EndorseRequest(request, out coroutine);
    }
  }

  /// <summary>
  /// Every IDeckValidator member forwards to Validator, which initModel sets according to the mode.
  /// </summary>
  bool IDeckValidator.CardMaxInDeck(solnerex.core.archetypes.ArchetypeComponent archetype)
  {
    return Validator.CardMaxInDeck(archetype);
  }

  bool IDeckValidator.IsAddValid(solnerex.core.archetypes.ArchetypeComponent archetype, out solnerex.core.localization.LocalizedString failure)
  {
    return Validator.IsAddValid(archetype, out failure);
  }

  bool IDeckValidator.IsRemoveValid(solnerex.core.archetypes.ArchetypeComponent archetype, out solnerex.core.localization.LocalizedString failure)
  {
    return Validator.IsRemoveValid(archetype, out failure);
  }

  bool IDeckValidator.IsSaveValid(out solnerex.core.localization.LocalizedString failure)
  {
    return Validator.IsSaveValid(out failure);
  }

  bool IDeckValidator.DeckMeetsMinimumCount()
  {
    return Validator.DeckMeetsMinimumCount();
  }

  int IDeckValidator.DeckCountMinimum()
  {
    return Validator.DeckCountMinimum();
  }

  int IDeckValidator.DeckColorMaximum()
  {
    return Validator.DeckColorMaximum();
  }

  public void SignalCollectionPaged()
  {
    Model.SignalCollectionPaged();
  }

  public void SignalSoulTrap()
  {
    Model.SignalSoulTrap();
  }

  /// <summary>
  /// Runs once an exit has been accepted. It turns on the click shield and unsubscribes, so this
  /// scene stops receiving scene change requests.
  /// </summary>
  public void SignalExit()
  {
    if (Finder.TryFind<ModifyDeckTutorial>(out var tutorial))
      tutorial.SignalExitingDeckbuilder();

    Finder.FindOrThrow<SceneTransitionClickShield>().SetClickShieldStatus(true, false);
    Finder.FindOrThrow<SceneChangeEndorser>().Unsubscribe(this);
  }

  /// <summary>
  /// Every PreExit step is yielded before Denied is read, so the verdict is taken only after all of
  /// its coroutines finish.
  /// </summary>
  IEnumerator IRequestHandler<SceneChangeRequest>.Handle(SceneChangeRequest request)
  {
    var exitEndorse = new PreExit();
    foreach (var step in exitEndorse)
    {
      yield return step;
    }
    if (exitEndorse.Denied)
    {
      request.Deny();
    }
    else
    {
      SignalExit();
    }
  }
}
