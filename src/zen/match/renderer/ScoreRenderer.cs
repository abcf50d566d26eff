/*
 * Shows a PlayerScore's current value as text; the text is cleared in Awake and rewritten on each
 * dirtyUpdate.
 */
using UnityEngine;
using UnityEngine.UI;
using zen.data;

namespace zen.match.renderer {
    [RequireComponent(typeof(Text))]
    public class ScoreRenderer : VersionedSubscriber<PlayerScore> {
        Text textArea;

        void Awake() {
            textArea = GetComponent<Text>();
            textArea.text = null;
        }

        protected override void dirtyUpdate() {
            textArea.text = model.Current.ToString();
        }
    }
}
