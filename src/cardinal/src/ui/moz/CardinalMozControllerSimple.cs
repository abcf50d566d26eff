/*
 * After the base controller updates its content, pushes hangers-only mode and an animation mode
 * into content that implements ICardinalMozContent.
 */
using UnityEngine;

using solnerex.core.ui.moz;
using cardinal.src.cardsScreen;
using cardinal.src.ui.moz;

namespace cardinal.src.ui.moz
{
    public class CardinalMozControllerSimple : solnerex.core.ui.moz.implementations.MozControllerSimple
    {
        [SerializeField]
        bool forceHangersOnly = false;

        [SerializeField]
        int animationMode = 0;

        protected override void updateContentState ()
        {
            base.updateContentState ();

            var source = CurrentSource == null ? null : CurrentSource as MozSourceMarkup;

            if (CurrentContent is ICardinalMozContent)
            {
                var cmozContent = CurrentContent as ICardinalMozContent;
                var hangers = cmozContent.Hangers;
                if (hangers != null)
                {
                    // HangersOnly is reset first, so it ends up on only when the source is a
                    // MozSourceMarkup and either forceHangersOnly is set or an IMozMarkup found up
                    // the source's hierarchy asks for it. Content without hangers skips this step.
                    hangers.HangersOnly = false;

                    if (source != null)
                    {
                        if (forceHangersOnly)
                        {
                            hangers.HangersOnly = true;
                        }
                        else
                        {
                            var mozMarkup = source.GetComponentInParent<cardinal.src.cardsScreen.IMozMarkup>();
                            if (mozMarkup != null)
                            {
                                hangers.HangersOnly = mozMarkup.HangersOnly;
                            }
                        }
                    }
                }

                // The animation mode is applied even when the content has no hangers.
                cmozContent.SetAnimationMode(animationMode);
            }
        }

    }
}
