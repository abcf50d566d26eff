/*
 * Keeps a CanvasGroup non-interactable while dialogs are open by counting dialogs added and
 * removed. The static Increment and Decrement find the scene's controller, if there is one, and
 * forward to AddDialog and RemoveDialog, which each recompute interactability from the count.
 */
using UnityEngine;


namespace cardinal
{
    [RequireComponent(typeof(CanvasGroup))]
    public class CanvasInteractionController : MonoBehaviour
    {
        private CanvasGroup canvasGroup;
        private int modalCount;

        public void AddDialog()
        {
            ++modalCount;

            updateCanvas();
        }

        public void RemoveDialog()
        {
            --modalCount;

            updateCanvas();
        }

        void Start()
        {
            canvasGroup = GetComponent<CanvasGroup>();
        }

        void updateCanvas()
        {
            // The group is interactable only at a count of zero or below, so two open dialogs need
            // two removals before input returns.
            canvasGroup.interactable = modalCount < 1;
        }

        public static void Increment()
        {
            CanvasInteractionController cic;
            if (solnerex.core.Finder.TryFind(out cic))
                cic.AddDialog();
        }

        public static void Decrement()
        {
            CanvasInteractionController cic;
            if (solnerex.core.Finder.TryFind(out cic))
                cic.RemoveDialog();
        }
    }
}
