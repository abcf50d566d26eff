/*
 * Base for filters over a selected set of values. Subclasses read Count and IsSelected in Matches
 * and treat an empty selection as no restriction. Version adds the set's version so selection
 * changes mark results stale; Reset clears the selection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using solnerex.core.data.composition;

namespace hydra.deckeditor.data {
  public abstract class EnumFilter<T> : DeckEditFilter, IEnumerable<T> where T : struct {
    readonly VersionedSet<T> selectedValues = new VersionedSet<T>();

    public override ulong Version {
      get {
        return base.Version + this.selectedValues.Version;
      }
    }

    public bool IsSelected(T value) {
      return this.selectedValues.Contains(value);
    }

    public bool Select(T value) {
      return this.SetSelected(value, true);
    }

    public bool Unselect(T value) {
      return this.SetSelected(value, false);
    }

    public virtual bool SetSelected(T value, bool selected) {
      // Select and Unselect both go through here, so an override sees every change; it returns the
      // set's Add or Remove result.
      return selected ? this.selectedValues.Add(value) : this.selectedValues.Remove(value);
    }

    public override void Reset() {
      this.selectedValues.Clear();
    }

    public override bool Active {
      get {
        return this.selectedValues.Count > 0;
      }
    }

    public int Count {
      get {
        return this.selectedValues.Count;
      }
    }

    public IEnumerator<T> GetEnumerator() {
      return this.selectedValues.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator() {
      return this.selectedValues.GetEnumerator();
    }
  }
}
