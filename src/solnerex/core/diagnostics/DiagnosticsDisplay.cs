using solnerex.core.session;
using UnityEngine;

namespace solnerex.core.diagnostics
{
    /// <summary>
    /// Base of the on-screen diagnostics: while Visible, every frame hands the frame rate, the
    /// memory figures and the session's average ping to the subclass to show. No memory figures
    /// are read on this platform, so they go out as zeros.
    /// </summary>
    public abstract class DiagnosticsDisplay : MonoBehaviour
    {
        private FPSTracker fps;
        private bool visible = true;

        public bool Visible
        {
            get { return visible; }
            set
            {
                if (visible != value)
                {
                    visible = value;
                    visibilityChanged();
                }
            }
        }

        private void Start()
        {
            fps = GetComponent<FPSTracker>();
            if (fps == null)
            {
                fps = gameObject.AddComponent<FPSTracker>();
            }
            initialize();
        }

        private void Update()
        {
            if (!visible)
            {
                return;
            }

            SetFps(fps.CurrentFps, fps.MinFps, fps.MaxFps);
            SetMemory(0, 0, 0, 0);

            SessionProvider session;
            if (Finder.TryFind(out session) && session.Session != null)
            {
                SetPing(session.Session.LatencyAverage);
            }
        }

        protected abstract void initialize();

        protected abstract void visibilityChanged();

        protected abstract void SetFps(int current, int min, int max);

        protected abstract void SetMemory(ulong current, ulong min, ulong max, ulong free);

        protected abstract void SetPing(double latencyAverage);
    }
}
