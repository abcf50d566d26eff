/*
 * Lets a canvas group be interacted with only while no matchmaking request is active. Awake makes
 * it non-interactable and Start finds the provider. Each frame, interactable becomes true when
 * there is no current request or the request is inactive.
 */
using solnerex.core;
using solnerex.core.matchmaking;
using UnityEngine;

namespace cardinal.src.matchMaking
{
    [RequireComponent(typeof(CanvasGroup))]
    public class DisableCanvasGroupIfMatchmaking : MonoBehaviour
    {
        private CanvasGroup group;

        private MatchmakingProvider matchmaking;
        void Awake()
        {
            GameObjectUtil.GetComponentOrThrow(this, out group);
            group.interactable = false;
        }
        void Start()
        {
            Finder.FindOrThrow(out matchmaking);
        }

        void Update()
        {
            bool disable = matchmaking.Current == null || !matchmaking.Current.IsActive;
            // Assigns only when the value actually differs.
            if (group.interactable != disable)
                group.interactable = disable;
        }
    }

}
