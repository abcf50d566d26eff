/*
 * Moves the root toward a weighted mix of its start point and the config's target position.
 * Whatever weight remains goes to the position the root already has.
 */
using solnerex.core.data;
using solnerex.core.rendererManagement.configData;
using UnityEngine;
using solnerex.core.data.composition;

public class PositionBlendRootModule : RenderRootModule
{
    [SerializeField]
    private float positionStartBlend;
    [SerializeField]
    private float positionEndBlend;

    [SerializeField]
    private int executionOrder = CoreExecutionLayers.Blend;
    protected override int ExecutionOrder
    {
        get { return executionOrder; }
    }

    public override void UpdateCard(RenderRoot root, DataComposition card, VisibilityConfiguration config)
    {
        float totalWeight = positionStartBlend + positionEndBlend;

        // Weights summing past 1 are rescaled in place on the serialized fields and stay rescaled.
        // For example, 0.6 and 0.8 become about 0.43 and 0.57, which keeps the mix a convex
        // combination.
        if (totalWeight > 1)
        {
            positionStartBlend /= totalWeight;
            positionEndBlend /= totalWeight;
        }

        float f = 1 - (positionStartBlend + positionEndBlend);
        Vector3 v1 = config.Transform.position;
        Vector3 v2 = root.ActualStartPoint.position;
        Vector3 v3 = root.transform.position;

        root.transform.position = v1 * positionEndBlend + v2 * positionStartBlend + v3 * f;
    }
}
