/*
 * Instantiator that sets the new object's RectTransform anchors and offsets from serialized values
 * after creating it. It can optionally create an instance during Awake. With the default values,
 * anchors span 0 to 1 and offsets are zero, which stretches the instance to fill its parent.
 */
using UnityEngine;

namespace solnerex.core.util.Instantiation
{
    public class RectTransformInstantiator : TriggeredInstantiator
    {
        [SerializeField]
        private bool createInAwake = false;
        [SerializeField]
        private Vector2 anchorMax = Vector2.one;
        [SerializeField]
        private Vector2 anchorMin = Vector2.zero;
        [SerializeField]
        private Vector2 offsetMax = Vector2.zero;
        [SerializeField]
        private Vector2 offsetMin = Vector2.zero;

        private void Awake()
        {
            if (createInAwake)
            {
                Instantiate();
            }
        }

        /// <summary>
        /// The cast throws InvalidCastException if the created object has a plain Transform instead
        /// of a RectTransform.
        /// </summary>
        protected override void configureInstance(GameObject created)
        {
            RectTransform rectTransform = (RectTransform)created.transform;
            rectTransform.anchorMax = anchorMax;
            rectTransform.anchorMin = anchorMin;
            rectTransform.offsetMax = offsetMax;
            rectTransform.offsetMin = offsetMin;
        }
    }
}
