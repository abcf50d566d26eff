/*
 * Counts the model entity's children by card type into three localized labels: creatures, actions
 * for spells, and items for EnchantUnit. Children with no type or another type are skipped. After
 * each count, all three labels are given the same font size, the smallest that best-fit picks for
 * any of their texts.
 */
using cardinal.src.match.history;
using solnerex.core;
using solnerex.core.layout;
using solnerex.core.match;
using hydra.enums;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using UnityEngine.UI;

namespace cardinal.src.match.discard {
  class DiscardTypeRenderer : VersionedSubscriber<EntityComponent> {
    [Serializable]
    public class LocalizedTextCount {
      [SerializeField]
      private Text text = null;

      public Text Text { get { return text; } }

      [SerializeField]
      private string locKey = null;
      private int count;

      public int Count {
        set {
          count = value;
          if (text != null) {
            text.text = L.LT(locKey, count);
          }
        }
      }

      public void Initialize() {
        Count = 0;
      }
    }

    [SerializeField]
    private LocalizedTextCount creatures;
    [SerializeField]
    private LocalizedTextCount actions;
    [SerializeField]
    private LocalizedTextCount items;

    protected override void onEnable() {
      base.onEnable();
      var allCounts = new List<LocalizedTextCount> { creatures, actions, items };
      foreach (var count in allCounts) {
        count.Initialize();
      }
    }

    /// <summary>
    /// Measures every label with the creatures label's rect and settings at scale factor 1, so the
    /// labels are assumed to share that size. Starting from int.MaxValue, the smallest best-fit
    /// size wins and is floored onto all three.
    /// </summary>
    void UpdateFontSize() {
      float size = int.MaxValue;
      TextGenerator gen = new TextGenerator();
      var recttransform = creatures.Text.rectTransform;
      var settings = creatures.Text.GetGenerationSettings(recttransform.rect.size);
      settings.resizeTextForBestFit = true;
      settings.scaleFactor = 1;
      var allCounts = new List<LocalizedTextCount> { creatures, actions, items };
      foreach (var count in allCounts) {
        gen.Populate(count.Text.text, settings);
        if (gen.fontSizeUsedForBestFit < size) {
          size = gen.fontSizeUsedForBestFit;
        }
      }
      foreach (var t in allCounts) {
        t.Text.fontSize = Mathf.FloorToInt(size);
      }
    }
    protected override void dirtyUpdate() {
      int creatureCount = 0;
      int actionCount = 0;
      int itemCount = 0;

      foreach (var item in model.Children.Cast<EntityComponent>()) {
        var type = item.GetOne<HydraCardTypeData>().CardType;
        if (!type.HasValue) {
          continue;
        }

        switch (type.Value) {
          case CardTypes.Creature:
            creatureCount++;
            break;
          case CardTypes.Spell:
            actionCount++;
            break;
          case CardTypes.EnchantUnit:
            itemCount++;
            break;
        }
      }

      creatures.Count = creatureCount;
      actions.Count = actionCount;
      items.Count = itemCount;
      UpdateFontSize();
    }
  }
}
