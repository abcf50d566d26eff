/*
 * Overwrites the config's transform with a snapshot of the root's current global transform, by
 * default at the configure-renderer layer, so the config holds where the root ended up.
 */
using solnerex.core.data;
using solnerex.core.rendererManagement.configData;
using UnityEngine;
using solnerex.core.data.composition;

public class AttachCardRootModule : RenderRootModule
{
    [SerializeField]
    private int executionOrder = CoreExecutionLayers.ConfigureRenderer;
    protected override int ExecutionOrder
    {
        get { return executionOrder; }
    }

    public override void UpdateCard(RenderRoot root, DataComposition card, VisibilityConfiguration config)
    {
        config.Transform = new GlobalTransform(root.transform);
    }
}
