/*
 * Mirrors the inherited Bulwarked flag onto the Animator's LockStatus integer, writing 2 when the
 * flag is set and 0 otherwise; Awake sets it to 0 before any update.
 */
using UnityEngine;
using solnerex.core.switchboard;

namespace cardinal.landing
{
    public class StorySelectLockStatus : FeatureBehaviour
    {
        private const string LockStatus        = "LockStatus";
        private const int    Available         = 0;
        private const int    Bulwark           = 2;
    
        private Animator     anim;
        
        private void Awake()
        {
            GameObjectUtil.GetComponentOrThrow<Animator>(this, out anim);
            anim.SetInteger(LockStatus, Available);
        }
        
        protected override void dirtyUpdate()
        {
            anim.SetInteger(LockStatus, Bulwarked ? Bulwark : Available);
        }
    }
}
