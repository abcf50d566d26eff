/*
 * Holds an avatar GameObject given through Set and toggles whether it is active. Set must run
 * before HideAvatar or ShowAvatar, because both use the stored reference directly.
 */
using solnerex.core;
using UnityEngine;

namespace cardinal.src.match.staminaAvatar
{
    public class AvatarVisualStateModule : MonoBehaviour
    {
        private GameObject avatarObject;

        public void Set(GameObject obj)
        {
            this.avatarObject = obj;
        }
        
        public void HideAvatar()
        {
            avatarObject.SetActive(false);
        }

        public void ShowAvatar()
        {
            avatarObject.SetActive(true);
        }
    }
}
