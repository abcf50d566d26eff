/*
 * Versioned layout model that takes item bounds in four input shapes. It exposes those items with
 * a local transform for each, and computes bounds enclosing all of them.
 */
using System.Collections.Generic;
using UnityEngine;

namespace solnerex.core.layout
{
    public interface ILayout : IVersionedModel
    {
        void SetItems(IList<Bounds> contents);
        void SetItems(IEnumerable<Bounds> contents);
        void SetItems(IList<MonoBounds> contents);
        void SetItems(IEnumerable<MonoBounds> contents);
        void ClearItems();

        IVersionedList<Bounds> Items { get; }
        IList<LocalTransform> Transforms { get; }

        Bounds GetEncapsulatingBounds();
    }
}
