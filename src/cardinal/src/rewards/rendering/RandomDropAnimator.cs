/*
 * Forwards a drop-variant index to the sibling RewardContainerAnimator. RandomDrop pushes the
 * index through DropInt to children that are active. Each instance also pulls the current index
 * from the nearest RandomDrop in its parents during Start, so one activated later still shows the
 * chosen variant.
 */
using UnityEngine;

namespace cardinal.src.rewards.rendering
{
    [RequireComponent(typeof (RewardContainerAnimator))]
    public class RandomDropAnimator : MonoBehaviour
    {
        private RewardContainerAnimator anim;

        private void Awake()
        {
            anim = GetComponent<RewardContainerAnimator>();
        }

        private int dropInt;

        public int DropInt
        {
            get { return dropInt; }
            // The setter uses anim, which is assigned in Awake, so it must not run before this
            // component has awoken.
            set
            {
                dropInt = value;
                anim.SetDrop(value);
            }
        }

        private void Start()
        {
            RandomDrop rd = GetComponentInParent<RandomDrop>();
            if (rd != null)
            {
                DropInt = rd.GetDropInt();
            }
            else
            {
                Debug.LogWarning("Unable to find RandomDrop component on parent object!");
            }
        }
    }
}
