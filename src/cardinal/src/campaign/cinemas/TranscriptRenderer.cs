/*
 * Shows one SpokenLine at a time in speaker and text labels, enabling each background only while
 * its label has text. Render with null clears everything, and Awake clears so no text set in the
 * editor shows. The optional FreeType area receives the raw speaker key, while the Text labels
 * receive localized strings.
 */
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.campaign.cinemas
{
    /// <summary>
    /// Displays Transcript data within a bubble.
    /// </summary>
    public class TranscriptRenderer : MonoBehaviour
    {
        [SerializeField] private Text speakerLabel;
        [SerializeField] private Graphic speakerBackground;
        [SerializeField] private Text textLabel;
        [SerializeField] private Graphic textBackground;

        /// <summary>
        /// Optional; SetSpeakerFTText skips it when unassigned.
        /// </summary>
        [SerializeField] private FreeTypePluginTextArea speakerFTTest;

        //Cleans up any data in the text and speaker elements
        void Awake()
        {
            Clear();
        }

        //Clear both text labels and their backgrounds
        public void Clear()
        {
            speakerLabel.text = string.Empty;
            textLabel.text = string.Empty;
            SetSpeakerFTText(string.Empty);

            // updateBGs reads the label texts, so it must run after they are set.
            updateBGs();
        }	

        private void SetSpeakerFTText(string newText)
        {
            if (speakerFTTest == null)
                return;

            speakerFTTest.Text = newText;
        }

        public void Render(SpokenLine line)
        {
            if (line == null)
            {
                Clear();
                return;
            }
            if (string.IsNullOrEmpty(line.Speaker))
            {
                speakerLabel.text = string.Empty;
                SetSpeakerFTText(string.Empty);
            }
            else
            {
                // The label shows the localized speaker, but the FreeType area gets the
                // unlocalized key.
                speakerLabel.text = L.LT(line.Speaker);
                SetSpeakerFTText(line.Speaker);
            }

            if (string.IsNullOrEmpty(line.Text))
            {
                textLabel.text = string.Empty;
            }
            else
            {
                textLabel.text = L.LT(line.Text);
            }

            updateBGs();
        }

        private void updateBGs()
        {
            if (speakerBackground != null)
            {
                // Both backgrounds are optional; an empty label hides its background so no empty
                // bubble is drawn.
                speakerBackground.enabled = !string.IsNullOrEmpty(speakerLabel.text);
            }

            if (textBackground != null)
            {
                textBackground.enabled = !string.IsNullOrEmpty(textLabel.text);
            }
        }
    }
}
