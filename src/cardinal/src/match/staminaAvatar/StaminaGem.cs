/*
 * Represents one stamina gem pip: Set shows or hides the gem, and an animated loss also plays the
 * burst particles and turns off the glow. Glowing can only be set and only toggles the glow
 * object; StaminaGemsSubscriber uses it to mark pending gems.
 */
using UnityEngine;

namespace cardinal.src.match.staminaAvatar
{
    public class StaminaGem : MonoBehaviour, IRadialPip
    {
        [SerializeField]
        private GameObject gem;

        [SerializeField]
        private ParticleSystem burst;

        [SerializeField]
        private GameObject glow;

        private void Awake()
        {
            gem.SetActive(false);
            burst.gameObject.SetActive(false);
            var main = burst.main;
            main.playOnAwake = false;
            burst.Stop();
        }

        public bool Whole { get; private set; }

        public void Set(bool whole, bool animated)
        {
            // Calls that repeat the current state do nothing, and gaining a gem never plays the
            // burst, even when animated.
            if(Whole != whole)
            {
                Whole = whole;
                gem.SetActive(Whole);
                if(animated && !Whole)
                {
                    burst.gameObject.SetActive(true);
                    burst.Play();
                    Glowing = false;
                }
            }
        }

        public bool Glowing { set { glow.SetActive(value); } }

        GameObject IGameObject.gameObject
        {
            get
            {
                return gameObject;
            }
        }

        Transform IGameObject.transform
        {
            get
            {
                return transform;
            }
        }
    }
}
