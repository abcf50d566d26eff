/*
 * Shows or hides a canvas group depending on whether a reveal model reports a discard. Start waits
 * frame by frame until the reveal control it finds is initialized, then takes that control's
 * model. Update sets the alpha whenever the model's version differs from the stored value.
 */
using cardinal.src.match.selection.revealDialog;
using solnerex.core;
using System.Collections;
using UnityEngine;

namespace cardinal.match.UI
{
    public class GraveyardPrompt : MonoBehaviour
    {
        [SerializeField]
        CanvasGroup group;

        RevealModel model;
        ulong cached;

        private void Awake()
        {
            // The prompt stays hidden until a model is available, because Update does nothing
            // while model is null.
            group.alpha = 0;
        }

        IEnumerator Start()
        {
            var control = Finder.FindOrThrow<RevealControl>();
            while (!control.Initialized)
            {
                yield return null;
            }
            model = control.Model;
        }

        private void Update()
        {
            if (model != null && (cached != model.Version))
            {
                cached = 0;
                group.alpha = model.IsDiscard() ? 1 : 0;
            }
        }
    }
}
