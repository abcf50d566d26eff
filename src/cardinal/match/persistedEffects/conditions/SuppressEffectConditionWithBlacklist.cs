/*
 * Narrows the base suppression condition using an inspector list of display modes. A false result
 * from the base is returned unchanged. A true result becomes false when the entity's current
 * display mode is in dontShowFor. An empty list therefore behaves exactly like the base condition.
 */
using System;
using cardinal.src.game.gamemode;

using core.persistedEffects;
using solnerex;
using solnerex.core;
using solnerex.core.assets;
using solnerex.core.data.composition;
using solnerex.core.input;
using solnerex.core.layout;
using solnerex.core.location;
using solnerex.core.match;
using solnerex.core.rendererManagement;
using solnerex.core.rendererManagement.configData;
using DorbeDex.SOLNEREX.Core.Match.Startup;
using hydra.enums;
using hydra.events.rendererDriving;
using hydra.location;
using hydra.location.mulligan;
using System.Linq;

namespace cardinal.match.persistedEffects.conditions {
  public sealed class SuppressEffectConditionWithBlacklist : SuppressEffectCondition {
    [UnityEngine.SerializeField] private System.Collections.Generic.List<cardinal.renderer.configData.ModeData.DisplayMode> dontShowFor = new System.Collections.Generic.List<cardinal.renderer.configData.ModeData.DisplayMode>();

    protected override bool applies(OnDemandCompositionLease entityInfo) {
      bool originalValue = base.applies(entityInfo);
      if(originalValue == true) {
        originalValue = !dontShowFor.Contains(entityInfo.Mode.Mode);
      }
      return originalValue;
    }
  }
}
