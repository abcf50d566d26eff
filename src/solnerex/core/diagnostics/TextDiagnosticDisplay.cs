/*
 * Diagnostics display that writes frame rate, memory and ping figures into UI Text fields and
 * shows or hides them with the base class's Visible flag. Each setter formats its numbers with a
 * public format string and skips any Text reference left unassigned.
 */
using UnityEngine;
using UnityEngine.UI;

namespace solnerex.core.diagnostics
{
    public class TextDiagnosticDisplay : DiagnosticsDisplay
    {
        [SerializeField]
        private Text fpsText;
        
        [SerializeField]
        private Text memoryText;

        [SerializeField]
        private Text pingText;

        /// <summary>
        /// NonSerialized and hidden, so Unity saves no value for it and the initializer applies
        /// unless code changes it; e.g. SetFps(60, 45, 62) gives "FPS: 60", then indented Min 45
        /// and Max 62 lines.
        /// </summary>
        [System.NonSerialized, HideInInspector]
        public string FpsFormat = "FPS: {0}\n\tMin: {1}\n\tMax: {2}";

        [System.NonSerialized, HideInInspector]
        public string MemoryFormat = "Memory: {0}MiB\n\tMin: {1}MiB\n\tMax: {2}MiB\n\tFree (Device): {3}MiB";

        [System.NonSerialized, HideInInspector]
        public string PingFormat = "Ping: {0}";

        protected override void initialize()
        {
            // Applies the current Visible state once at start-up, so the texts already match it
            // before any change.
            visibilityChanged();
        }

        protected override void visibilityChanged()
        {
            if(fpsText != null)
            {
                fpsText.gameObject.SetActive(Visible);
            }
            if (memoryText != null)
            {
                memoryText.gameObject.SetActive(Visible);
            }
            if (pingText != null)
            {
                pingText.gameObject.SetActive(Visible);
            }
        }
        
        protected override void SetFps(int current, int min, int max)
        {
            if (fpsText != null)
            {
                fpsText.text = string.Format(FpsFormat, current, min, max);
            }
        }

        protected override void SetMemory(ulong current, ulong min, ulong max, ulong free)
        {
            if (memoryText != null)
            {
                // A current reading of 0 is taken to mean memory stats are unavailable, and a
                // fixed message replaces the format.
                if(current > 0)
                {
				    memoryText.text = string.Format(MemoryFormat, current, min, max, free);
                }
                else
                {
                    memoryText.text = "Memory: Not enabled on platform";
                }
            }
        }

        protected override void SetPing(double latencyAverage)
        {
            if(pingText != null)
            {
                pingText.text = string.Format(PingFormat, latencyAverage);
            }
        }
    }
}
