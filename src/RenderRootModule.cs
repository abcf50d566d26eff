/*
 * Base for the steps a RenderRoot runs on each update. Modules compare by ExecutionOrder so the
 * root can sort them. CoreExecutionLayers gives the standard order: raw transform, stretch, blend,
 * then renderer configuration.
 */
using System;
using solnerex.core.rendererManagement.configData;
using UnityEngine;
using solnerex.core.data.composition;

public abstract class RenderRootModule : MonoBehaviour, IComparable<RenderRootModule>
{
    public static class CoreExecutionLayers
    {
        public const int RawTransform = 0;
        public const int Stretch = 64;
        public const int Blend = 128;
        public const int ConfigureRenderer = 192;
    }

    public abstract void UpdateCard(RenderRoot root, DataComposition card, VisibilityConfiguration config);
    protected abstract int ExecutionOrder { get; }

    public int CompareTo(RenderRootModule other)
    {
        // Equal orders compare as 0, and Array.Sort is not stable, so their relative order is not
        // fixed.
        return ExecutionOrder.CompareTo(other.ExecutionOrder);
    }
}
