/*
 * Static helpers that find the scene's SocialClickShieldExposer and turn the BoxCollider on its
 * object on or off. If there is no exposer or no collider, GetClickShield returns null and the
 * toggle methods do nothing.
 */
using solnerex.core;
using UnityEngine;

namespace cardinal.src.social
{
    internal class SocialClickShieldExposer : MonoBehaviour
    {
        public static SocialClickShieldExposer Find()
        {
            return Finder.TryFind<SocialClickShieldExposer>();
        }

        public static BoxCollider GetClickShield()
        {
            SocialClickShieldExposer socialClickShieldExposer = Find();
            if (socialClickShieldExposer != null)
            {
                return socialClickShieldExposer.gameObject.GetComponent<BoxCollider>();
            }
            return null;
        }

        public static void ToggleClickShield(bool on)
        {
            BoxCollider clickShield = GetClickShield();
            // Unity's object truth test also skips a collider that has been destroyed.
            if (clickShield) clickShield.enabled = on;
        }

        public static void EnableClickShield()
        {
            ToggleClickShield(true);
        }

        public static void DisableClickShield()
        {
            ToggleClickShield(false);
        }
    }
}
