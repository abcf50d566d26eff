using solnerex.core.data.composition;
using UnityEngine;

namespace solnerex.core.rendererManagement.configData
{
    /// <summary>
    /// Where a renderer sits in the hierarchy: its parent and its placement local to it.
    /// </summary>
    public class TransformData : DataComponent
    {
        public Transform Parent;
        public LocalTransform LocalTransform;

        public TransformData()
        {
        }

        public TransformData(LocalTransform localTransform, Transform parent)
        {
            LocalTransform = localTransform;
            Parent = parent;
        }

        public GlobalTransform ToGlobal()
        {
            return LocalTransform.ToGlobal(Parent);
        }
    }
}
