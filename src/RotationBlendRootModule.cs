/*
 * Blends the root's rotation between its start point, the config's target rotation and its current
 * rotation. It uses two serialized weights that are rescaled in place when they sum past 1.
 */
using solnerex.core.data;
using solnerex.core.rendererManagement.configData;
using UnityEngine;
using solnerex.core.data.composition;

public class RotationBlendRootModule : RenderRootModule
{
    [SerializeField]
    private float rotationStartBlend;
    [SerializeField]
    private float rotationEndBlend;

    [SerializeField]
    private int executionOrder = CoreExecutionLayers.Blend;
    protected override int ExecutionOrder
    {
        get { return executionOrder; }
    }

    public override void UpdateCard(RenderRoot root, DataComposition card, VisibilityConfiguration config)
    {
        float totalWeight = rotationStartBlend + rotationEndBlend;

        if (totalWeight > 1)
        {
            rotationStartBlend /= totalWeight;
            rotationEndBlend /= totalWeight;
        }

        // f sets how far the inner blend goes from start toward target. Weights of 0.2 start and
        // 0.6 end give f = (1 + 0.6 - 0.2) / 2 = 0.7.
        float f = (1 + rotationEndBlend - rotationStartBlend) / 2;

        Animator anim = GetComponentInParent<Animator>();
        AnimatorStateInfo itemCloseInfo = anim.GetCurrentAnimatorStateInfo(0);
        // The outer Slerp moves 1 - (start + end) of the way back to the current rotation, so with
        // both weights 0 the rotation is left unchanged.
        root.transform.rotation =
            Quaternion.Slerp(
                Quaternion.Slerp(root.ActualStartPoint.rotation, config.Transform.rotation, f),
                root.transform.rotation,
                1 - (rotationStartBlend + rotationEndBlend)
            );
    }
}
