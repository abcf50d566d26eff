/*
 * Chooses and configures card renderer prefabs for the deck editor. On Start it subscribes to get
 * a SubscriptionProvider. Republish reads the AvailableCards mode from that provider's data and
 * caches an IDeckValidator, which configureRenderer later needs. getPrefabForData picks a prefab
 * from the configuration's DeckEditorRendererMode. configureRenderer reparents each instance, sets
 * saturation for archetype stacks and applies the collider flag.
 */
using System;
using UnityEngine;
using hydra.deckeditor;
using hydra.deckeditor.data;
using cardinal.renderer.configData;
using solnerex.core;
using solnerex.core.data;
using solnerex.core.data.composition;
using solnerex.core.data.composition.subscription;
using solnerex.core.rendererManagement;
using solnerex.core.rendererManagement.configData;
using Stopwatch = System.Diagnostics.Stopwatch;
using Debug = UnityEngine.Debug;
using solnerex.core.client;

public class DeckEditorRendererProvider : RenderProvider, ISubscriber, IApplicationQuitHandler {
  [SerializeField]
  SubscriptionProvider cardPrefab;
  [SerializeField]
  SubscriptionProvider tilePrefab;
  [SerializeField]
  SubscriptionProvider zoomedCardPrefab;
  [SerializeField]
  SubscriptionProvider buttonPrefab;
  SubscriptionProvider provider;
  IDeckValidator validator;
  AvailableCards cardMode;
  /// <summary>
  /// Set by the quit handler so that OnDestroy skips unsubscribing while the application shuts
  /// down.
  /// </summary>
  protected bool quitting { get; private set; }

  void IApplicationQuitHandler.HandleApplicationQuit() {
    this.quitting = true;
  }

  /* UNITY CALLBACKS */

  protected void Start() {
    SubscriptionProvider.Subscribe(this, out this.provider);
  }

  protected void OnDestroy() {
    // The subclass hook runs before unsubscribing.
    this.onDestroy();

    if (!this.quitting) {
      SubscriptionProvider.Unsubscribe(this.provider, this);
    }
  }

  protected virtual void onDestroy() {
  }

  /* ISUBSCRIBER */

  DataComposition ISubscriber.Data {
    get {
      return this.cardMode == null ? null : this.cardMode.Composition;
    }
  }

  void ISubscriber.Republish() {
    // Refreshes only when the provider has data; otherwise cardMode and validator keep their
    // previous values, and validator stays null until the first successful call.
    if (this.provider != null && this.provider.Data != null) {
      this.provider.Data.TryGetOne(out this.cardMode);
      this.validator = Finder.FindOrThrow<IDeckValidator>();
    }
  }

  void ISubscriber.ManagedUpdate() { }

  /* RENDERERPROVIDER */

  protected override void configureRenderer(VisibilityConfiguration config, SubscriptionProvider instance) {
    TransformData td = config.GetOne<TransformData>();
    // The parent follows the configuration's TransformData; the assignment is skipped when it is
    // already equal.
    if (instance.transform.parent != td.Parent) {
      instance.transform.parent = td.Parent;
    }

    ArchetypeStack stack;
    if (instance.Data.TryGetOne(out stack)) {
      game.CardSaturationController saturator = instance.GetComponent<game.CardSaturationController>();
      if (saturator != null) {
        ArchetypeSourceData archetypeSourceData;
        // If this card is for show in the UI don't desaturate
        if (instance.Data.TryGetOne(out archetypeSourceData) && archetypeSourceData.Source != ArchetypeSourceData.Sources.Collection) {
          saturator.Desaturated = false;
        } else {
          // Reached for collection cards or stacks without ArchetypeSourceData. The card is greyed
          // out when Count is 0 or below or CardMaxInDeck is true, e.g. Count 3 with the archetype
          // at its deck limit is still desaturated.
          saturator.Desaturated = stack.Count <= 0 || this.validator.CardMaxInDeck(stack.Archetype);
        }
      }

      ArchetypeStackCardRenderer archetypeRenderer = instance.GetComponent<ArchetypeStackCardRenderer>();
      if (archetypeRenderer != null) {
        // Stack renderers keep the flag so it survives their instance updates; other renderers get
        // their collider toggled directly in the else branch.
        archetypeRenderer.InstanceColliderDisabled = config.GetOne<cardinal.renderer.configData.ColliderData>().ColliderDisabled;
      }
    } else {
      if (instance.GetComponent<Collider>() != null) {
        instance.GetComponent<Collider>().enabled = !config.GetOne<cardinal.renderer.configData.ColliderData>().ColliderDisabled;
      }
    }
  }

  protected override SubscriptionProvider getPrefabForData(DataComposition data, VisibilityConfiguration config) {
    SubscriptionProvider prefab = null;
    DeckEditorRendererMode mode;
    // No renderer mode, a mode outside the four cases, or an unassigned prefab field all leave
    // prefab null and end in the exception.
    if (config.TryGetOne(out mode)) {
      switch (mode.Mode) {
        case DeckEditorRendererMode.Modes.TileCard:
          prefab = this.tilePrefab;
          break;
        case DeckEditorRendererMode.Modes.FullCard:
          prefab = this.cardPrefab;
          break;
        case DeckEditorRendererMode.Modes.Zoom:
          prefab = this.zoomedCardPrefab;
          break;
        case DeckEditorRendererMode.Modes.Button:
          prefab = this.buttonPrefab;
          break;
        default:
          break;
      }
    }

    if (prefab == null) {
      throw new Exception("ListItem renderer not found.");
    }

    return prefab;
  }

  Transform ISubscriber.transform {
    get { return this.transform; }
  }
}
