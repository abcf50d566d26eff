using solnerex.core;
using solnerex.core.session;

using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.settings {
    /// <summary> Readable <see cref="Text"/> component that shows the current server version. </summary>
    /// <para>
    /// Attach this to an object with a <see cref="Text"/> component supporting i18n to
    /// query a <see cref="SessionProvider"/> and display server version information.
    /// </para>
    [RequireComponent(typeof(Text))]
    public class ServerVersionText : MonoBehaviour {

        [SerializeField]
        private string locKey = "hydra.global.label.serverVersion";

        private Text label;
        private SessionProvider session;
        /// <summary>
        /// Starts false like an uninitialized session, so the first refresh comes when the session
        /// initializes.
        /// </summary>
        private bool cached;

        private void Awake() {
            label = GetComponent<Text>();
            label.text = string.Empty;
        }

        private void Start() {
            session = Finder.FindOrThrow<SessionProvider>();
        }

        private void Update() {
            // Updates only on a change of initialized state; a server version change afterward is
            // not picked up.
            if(cached != session.Initialized) {

                cached = session.Initialized;

                if(session.Initialized) {
                    label.text = L.LT(locKey, session.Session.Version);
                } else {
                    label.text = string.Empty;
                }
            }
        }
    }
}
