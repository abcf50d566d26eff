/*
 * Tracks whether the application has focus, defaulting to true in Awake until Unity reports a
 * focus change, and exposes the value through a static lookup.
 */
using solnerex.core;
using UnityEngine;

namespace cardinal.src.systemMessaging
{
    public class ApplicationFocusTracker : MonoBehaviour
    {
        public bool HasFocus { get; private set; }

        void Awake()
        {
            HasFocus = true;
        }

        void OnApplicationFocus(bool focusStatus)
        {
            HasFocus = focusStatus;
        }

        public static bool AppHasFocus()
        {
            return Finder.FindOrThrow<ApplicationFocusTracker>().HasFocus;
        }
    }
}
