/*
 * Shows the selection prompt's display text in this object's Text. Start waits until the match
 * consumer is initialized and then takes the prompt from its selection model. Update rewrites the
 * label only when the prompt version changes.
 */
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using UnityEngine;
using UnityEngine.UI;
using solnerex.core;
using solnerex.core.localization;
using hydra.match;

namespace cardinal.src.match.selection.revealDialog
{
    /// <summary>
    /// Renders the prompt inside the reveal dialog.
    /// </summary>
    [RequireComponent(typeof(Text))]
    [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses", Justification = "MonoBehaviour")]
    public class RevealSlideoutPrompt : MonoBehaviour
    {
        private Text label;
        private LocalizedString prompt;
        private ulong cached;

        private void Awake()
        {
            GameObjectUtil.GetComponentOrThrow(this, out label);
            // The label stays blank until the prompt is available.
            label.text = string.Empty;
        }

        private IEnumerator Start()
        {
            HydraMatchMessageConsumer trueTimeline = Finder.FindOrThrow<HydraMatchMessageConsumer>();

            while (!trueTimeline.Initialized)
            {
                yield return null;
            }

            prompt = trueTimeline.SelectionModel.Prompt;
        }

        private void Update()
        {
            // The cached version starts at zero, so the first check against the prompt's version
            // normally fills the label.
            if (prompt != null &&
                cached != prompt.Version)
            {
                cached = prompt.Version;
                this.label.text = prompt.DisplayText;
            }
        }
    }
}
