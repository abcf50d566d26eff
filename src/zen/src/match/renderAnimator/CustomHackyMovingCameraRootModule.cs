/*
 * Keeps a render root at its configured position, lifted by the world-space height of its static
 * path's local offset.
 */
#region

using System;
using solnerex.core.data.composition;
using solnerex.core.rendererManagement.configData;
using UnityEngine;

#endregion

namespace zen.src.match.renderAnimator
{
    [Serializable]
    class CustomHackyMovingCameraRootModule : RenderRootModule
    {
        [SerializeField]
        int executionOrder = 128;

        protected override Int32 ExecutionOrder { get { return executionOrder; } }

        public override void UpdateCard(RenderRoot root, DataComposition card, VisibilityConfiguration config)
        {
            // TransformVector applies the root's rotation and scale but not its position; with a
            // local y of 0.5 and a scale of 2, the lift is 1.
            Vector3 offset = new Vector3(0, root.transform.TransformVector(root.StaticPath.transform.localPosition).y, 0);
            root.transform.position = config.Transform.position + offset;
        }
    }
}
