/*
 * Keeps this RectTransform at the target's position and sized to the target's sizeDelta plus
 * padding, checking every Update, in edit mode as well, and copying only when the target's
 * hasChanged flag is set.
 */
using UnityEngine;

using solnerex.core.ui;
using solnerex.core.util;

namespace solnerex.core.ui.ugui
{
    [ExecuteInEditMode]
    public class RectTransformTargetWrapper : MonoBehaviour
    {
        [SerializeField]
        private RectTransform target;
        private RectTransform myTransform;

        [SerializeField]
        private Vector2 padding = Vector2.zero;

        // Use this for initialization
        void Awake()
        {
            myTransform = (RectTransform) this.transform;
        }

        // Update is called once per frame
        void Update()
        {
            // hasChanged is never cleared here, so once it is set the copy repeats every frame
            // until other code resets it.
            if(target != null && target.hasChanged)
            {
                this.recalculateSizeAndPosition();
            }
        }

        private void recalculateSizeAndPosition()
        {
            myTransform.position = target.position;
            myTransform.sizeDelta = target.sizeDelta + padding;
        }
    }
}
