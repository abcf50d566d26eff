/*
 * Restricts cards by colour relative to the colours already in the deck. updateColors caches the
 * deck colours. Once the deck holds the validator's maximum number of colours, it disables every
 * other non-neutral colour. After a deck count change, recomputation waits delay seconds. Matches,
 * AnyDisabled, IsDisabled and Version all refresh this cache first.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using hydra.enums;
using solnerex.core.data.composition;
using solnerex.core.data;
using cardinal.data;
using cardinal.src.deckEditor;
using cardinal.src.deckEditor.composition.filters;
using cardinal.src.cardsScreen.data;

namespace hydra.deckeditor.data {
  public class ColorFilter : DeckEditFilter, IColorFilter, IVersionedModel {
    readonly IDeckValidator validator;
    readonly float delay;

    readonly DeckTotalCount deckCount;
    readonly DeckEditorColorsData deckColors;

    readonly VersionedList<Colors> disabled = 
      new VersionedList<Colors>(ColorComparer.Default);
    readonly VersionedList<Colors> cachedDeckColors = 
      new VersionedList<Colors>(ColorComparer.Default);

    readonly List<Colors> temp = new List<Colors>();
    
    float lastModification = float.MinValue;
    /// <summary>
    /// processedVersion tracks deckColors; modifiedVersion tracks deckCount.
    /// </summary>
    ulong processedVersion, modifiedVersion;
    
    public ColorFilter(DeckTotalCount deckCount, DeckEditorColorsData deckColors, IDeckValidator validator, float delay) {
      this.deckCount = deckCount;
      this.deckColors = deckColors;
      this.validator = validator;
      this.delay = delay;
    }

    public override bool Matches(IDataComposition card) {
      this.updateColors();
      bool found = false;

      ColorsData cardColors = card.GetOne<ColorsData>();

      // With no disabled and no deck colours every card passes, and so does a colourless card or
      // one whose first colour is Neutral. Otherwise any disabled colour rejects the card. If the
      // deck has colours and is below the maximum, single-colour cards pass and multicolour cards
      // need one shared colour. At the maximum, all card colours must be in the deck. With maximum
      // 2 and deck {A}, card A/B passes and B/C fails.
      if (!this.AnyDisabled && this.cachedDeckColors.Count == 0) {
        found = true;
      } else if (cardColors.Count == 0 || cardColors[0] == Colors.Neutral) {
        found = true;
      } else {
        found = !cardColors.AnyMatch(this.IsDisabled);

        if (found && this.cachedDeckColors.Count > 0) {
          if (this.cachedDeckColors.Count < validator.DeckColorMaximum()) {
            if (cardColors.Count < 2) {
              found = true;
            } else {
              found = cardColors
                .AnyMatch(this.cachedDeckColors.Contains);
            }
          } else {
            found = cardColors
              .AllMatch(this.cachedDeckColors.Contains);
          }
        }
      }

      return found;
    }


    void updateColors() {
      if (this.modifiedVersion != this.deckCount.Version) {
        // The first change is recorded without starting the delay, so the initial colours apply at
        // once.
        if (this.modifiedVersion > 0) { //don't delay first.
          this.lastModification = Time.time;
        }
        this.modifiedVersion = this.deckCount.Version;
      }

      if (this.processedVersion != this.deckColors.Version) {
        // A negative delay applies changes at once. With delay 0.5 and a count change at time 10,
        // the old colours stay until time 10.5, and processedVersion lags so later calls retry.
        if (this.delay < 0 || 
            Time.time >= this.lastModification + this.delay) {
          this.processedVersion = this.deckColors.Version;

          if (this.deckColors.Count < validator.DeckColorMaximum()) {
            this.temp.Clear();
          } else {
            // At the maximum, disabled is all enum values minus Neutral and the deck colours;
            // below it, nothing is disabled.
            this.temp.NonAllocatingUnionWith(EnumUtil.Values<Colors>());
            this.temp.Remove(Colors.Neutral);
            this.temp.RemoveAll(this.deckColors.Contains);
          }
 
          this.disabled.Set(this.temp);
          this.cachedDeckColors.Set(this.deckColors);
        }
      }
    }

    public bool AnyDisabled {
      get {
        this.updateColors();
        return this.disabled.Count > 0;
      }
    }

    public bool IsDisabled(Colors color) {
      this.updateColors();
      return color != Colors.Neutral && 
             this.disabled.Count > 0 && 
             this.disabled.Contains(color, ColorComparer.Default);
    }

    public override ulong Version {
      get {
        this.updateColors();
        return base.Version + this.disabled.Version + this.cachedDeckColors.Version;
      }
    }

    public override void Reset() {
    }

    public override bool Active {
      get {
        return true;
      }
    }
  }
}
