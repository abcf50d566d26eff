/*
 * Drives an Animator's "Premium" bool from PremiumCardData: cleared in Awake, set from IsPremium
 * on dirty updates once the animator is initialized, and set on enable when a model exists.
 */
using UnityEngine;

public class PremiumTileBorderRenderer : VersionedSubscriber<PremiumCardData>
{
    [SerializeField] private Animator animator;

    private void Awake()
    {
        animator.SetBool("Premium", false);
    }

    protected override void dirtyUpdate()
    {
        if (animator.isInitialized)
        {
            animator.SetBool("Premium", model.IsPremium);
        }
    }

    protected override void onEnable()
    {
        if (model != null)
        {
            animator.SetBool("Premium", model.IsPremium);
        }
    }
}
