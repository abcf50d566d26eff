/*
 * Sets the config's Show flag to the serialized visible value on every update, by default at the
 * configure-renderer layer. It replaces any value set earlier in the pass.
 */
using solnerex.core.data;
using solnerex.core.rendererManagement.configData;
using UnityEngine;
using solnerex.core.data.composition;

public class ShowCardRootModule : RenderRootModule
{
    [SerializeField]
    private bool visible;

    [SerializeField]
    private int executionOrder = CoreExecutionLayers.ConfigureRenderer;
    protected override int ExecutionOrder
    {
        get { return executionOrder; }
    }

    public override void UpdateCard(RenderRoot root, DataComposition card, VisibilityConfiguration config)
    {
        config.Show = visible;
    }
}
