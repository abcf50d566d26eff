/*
 * Routes hit animations to each player's avatar. On Start, each AvatarAnimator looks for a
 * PlayerObject above it. Without one it removes itself; otherwise it registers with the scene's
 * AvatarAnimators under its player index and sets the IsPlayerOne bool. AvatarAnimators holds one
 * slot for index 0 and one for index 1, and forwards Hit to the chosen slot.
 */
using solnerex.core;
using solnerex.core.match.data;
using UnityEngine;

namespace cardinal.src.match.animations
{
    [RequireComponent(typeof (Animator))]
    public class AvatarAnimator : MonoBehaviour
    {
        private const string DAMAGE = "Damage";
        private const string ISPLAYERONE = "IsPlayerOne";
        private const string HIT = "Hit";

        private Animator anim;

        void Start ()
        {
            anim = GetComponent<Animator>();
            var playerObject = GetComponentInParent<PlayerObject>();
            if (playerObject == null)
            {
                // Removes only this component; the GameObject and its Animator stay.
                Destroy(this);
            }
            else
            {
                Finder.FindOrThrow<AvatarAnimators>().Register(this, playerObject.PlayerIndex);
                anim.SetBool(ISPLAYERONE, playerObject.PlayerIndex == 0);
            }
        }

        public void Hit(int damage)
        {
            anim.SetInteger(DAMAGE, damage);
            // Damage is set before the trigger so transitions started by Hit can read it.
            anim.SetTrigger(HIT);
        }
    }

    public class AvatarAnimators : MonoBehaviour
    {
        private AvatarAnimator player1;
        private AvatarAnimator player2;

        public void Register(AvatarAnimator anim, int index)
        {
            if (index == 0)
            {
                player1 = anim;
            }
            else if (index == 1)
            {
                player2 = anim;
            }
            else
            {
                Debug.LogError("Unsupported player index:" + index);
            }
        }

        public void Hit(bool hitPlayer1, int damage)
        {
            // Both slots need to be registered before Hit is called, since an unregistered slot is
            // null here.
            var anim = hitPlayer1 ? player1 : player2;
            anim.Hit(damage);
        }
    }
}
