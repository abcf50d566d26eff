/*
 * Shows a reward's amount through a CountUpLabel whenever the subscribed data changes. The root
 * stays hidden until data arrives. The count comes from AmountEarned, or is 1 when that is absent;
 * with hideCountLessThanTwo set, a count below 2 keeps the root hidden and the label does not
 * play.
 */
using cardinal.src.rewards.data;
using UnityEngine;

namespace cardinal.src.rewards.rendering
{
    public class CountUpSubscriber : Subscriber
    {
        [SerializeField]
        private CountUpLabel label;
        [SerializeField]
        private GameObject root;
        [SerializeField]
        private bool hideCountLessThanTwo = false;

        private void Awake()
        {
            root.SetActive(false);
        }

        protected override void dataChanged()
        {
            base.dataChanged();
            AmountEarned earned;
            uint count = Data.TryGetOne(out earned) ? System.Convert.ToUInt32(earned.Value) : 1;
            if(hideCountLessThanTwo && count < 2)
            {
                root.SetActive(false);
            }
            else
            {
                root.SetActive(true);
                label.Play(count);
            }
        }
    }
}
