/*
 * Before the base handler updates its content, pushes this handler's inspector settings into any
 * content that implements ICardinalMozContent: the hangers-only flag, the hangers direction and
 * the animation mode.
 */
using solnerex.core.ui.moz.implementations;
using UnityEngine;

namespace cardinal.src.ui.moz
{
	public class CardinalMozContentHandler : MozContentHandler
	{
		[SerializeField]
		private bool hangersOnly;
		[SerializeField]
		private HangerDirectionPreference hangersDirection;
		[SerializeField]
		private int animationMode;

        protected override void updateContentState()
        {
            var mozContent = CurrentContent as ICardinalMozContent;
            var localsource = CurrentSource as MonoBehaviour;

            cardinal.src.cardsScreen.IMozMarkup markup = null;

            if(localsource != null)
            {
            // GetComponentInParent checks the source object itself as well as its ancestors.
            markup = localsource.GetComponentInParent<cardinal.src.cardsScreen.IMozMarkup>();
            }

            if (mozContent != null)
            {
                if (mozContent.Hangers != null)
                {
                    // An IMozMarkup found on the source or its ancestors overrides this handler's
                    // own hangersOnly field.
                    mozContent.Hangers.HangersOnly = markup == null ? hangersOnly : markup.HangersOnly;
                    mozContent.Hangers.HangersDirection = hangersDirection;
                }
                mozContent.SetAnimationMode(animationMode);
            }
            // Called last so that the settings are already in place when the base update runs.
            base.updateContentState();
        }
    }
}
