/*
 * Sets the animator's Coupon flag to true while the player holds any special power coupons, and to
 * false at zero.
 */
using UnityEngine;
using UnityEngine.UI;
using solnerex.core;
using zen.data;

namespace zen.src.zen.match.renderer
{
    public class SpecialPowerCouponRenderer : VersionedSubscriber<PlayerData>
    {
        [SerializeField] private Animator animator = null;

        protected override void dirtyUpdate()
        {
            animator.SetBool("Coupon", Model.SpecialPowerCoupons > 0);
        }
    }
}
