/*
 * Pools the DataComposition render configurations used by the deck editor. GetConfiguration reuses
 * a pooled composition, or builds one with visibility, renderer mode, saturation, transform and
 * collider components, and records it as leased. PrimeConfigurations resets every leased
 * composition and returns it to the pool. A configuration handed out before a prime can therefore
 * be given to another caller afterwards, so callers must not keep one across PrimeConfigurations.
 */
using UnityEngine;
using System.Collections.Generic;
using solnerex.core;
using solnerex.core.data;
using solnerex.core.data.composition;
using solnerex.core.rendererManagement;
using solnerex.core.rendererManagement.configData;
using hydra.deckeditor.data;
using game.card.config;

public class DeckEditorConfiguration : MonoBehaviour, IConfigurationFactory {
  readonly Queue<DataComposition> pooledConfigurations = new Queue<DataComposition>();
  readonly Queue<DataComposition> leasedConfigurations = new Queue<DataComposition>();

  public VisibilityConfiguration GetConfiguration() {
    DataComposition composition;
    if (pooledConfigurations.Count > 0) {
      composition = pooledConfigurations.Dequeue();
    } else {
      composition = new DataComposition(
        new VisibilityConfiguration(),
        new DeckEditorRendererMode(),
        new SaturationConfiguration(),
        new TransformData(),
        new cardinal.renderer.configData.ColliderData());
    }
    
    leasedConfigurations.Enqueue(composition);
    return composition.GetVisibility();
  }

  void resetConfiguration(DataComposition config) {
    // Only mode, saturation and the collider flag are reset to defaults; the transform and
    // visibility components keep their last values.
    config.GetOne<DeckEditorRendererMode>().Mode = DeckEditorRendererMode.Modes.FullCard;
    config.GetOne<SaturationConfiguration>().Desaturated = false;
    config.GetOne<cardinal.renderer.configData.ColliderData>().ColliderDisabled = false;
  }

  public void PrimeConfigurations() {
    foreach (var config in leasedConfigurations) {
      this.resetConfiguration(config);
      pooledConfigurations.Enqueue(config);
    }
    leasedConfigurations.Clear();
  }
}
