/*
 * Renderer-driven variant of the same hangers and animator coupling. Activation runs the base,
 * activates the hangers with the data from getDataCompositionForHangers, and then sets the
 * animator's Mode and Show; deactivation clears Show and deactivates the hangers. Both end with
 * Animator.Update(0f), so the new parameters are evaluated at once rather than on the animator's
 * next tick. The screen position and occupied area include the hangers, and while hangers-only is
 * on, the main render is hidden through its visibility config. Subclasses choose which data the
 * hangers see by overriding getDataCompositionForHangers.
 */
using cardinal.renderer.configData;
using solnerex.core;
using solnerex.core.data.composition;
using solnerex.core.rendererManagement.configData;
using solnerex.core.ui.moz.canvasspace;
using UnityEngine;
using solnerex.core.ui.moz;

namespace cardinal.src.ui.moz
{
    public class CardinalMozContentRenderer : MozCanvasContentRendererBase, ICardinalMozContent
    {
		[SerializeField]
		protected Animator mozAnimator;
        [SerializeField]
        private int hangersOnlyAnimationMode = 3;

		/// <summary>
		/// Zero until SetAnimationMode is called through the interface.
		/// </summary>
		private int storedAnimationMode;
		private CardinalMozHangers hangers;

        public override int Layer
        {
            get
            {
                return 9;
            }
        }

        public CardinalMozHangers Hangers { get { return hangers; } }

		void ICardinalMozContent.SetAnimationMode(int animationMode)
		{
			this.storedAnimationMode = animationMode;
		}

        /// <summary>
        /// Hangers-only mode wins over the stored mode, so when HangersOnly is set the result is
        /// hangersOnlyAnimationMode, whatever the handler passed.
        /// </summary>
        private int getAnimationMode()
        {
            if (hangers != null &&
                hangers.HangersOnly)
            {
                return hangersOnlyAnimationMode;
            }

            return storedAnimationMode;
        }

        protected override void awake()
        {
            base.awake();
            // If no Animator is assigned in the inspector, one must exist on this object, or the
            // lookup throws.
            if (mozAnimator == null)
            {
                mozAnimator = GameObjectUtil.GetComponentOrThrow<Animator>(this);
            }
            hangers = GetComponent<CardinalMozHangers>();
        }

        protected override void deactivate()
        {
			mozAnimator.SetBool("Show", false);
            if (hangers != null)
            {
                hangers.Deactivate();
            }
            // A zero delta applies the Show change in the same frame without advancing animation
            // time.
            mozAnimator.Update(0f);
        }

        protected override void activate(DataComposition targetDataComp)
        {
            base.activate(targetDataComp);
            if (hangers != null)
            {
                hangers.Activate(getDataCompositionForHangers());
            }
			mozAnimator.SetInteger("Mode", getAnimationMode());
			mozAnimator.SetBool("Show", true);
            mozAnimator.Update(0f);
        }

        protected override void setRootScreenPosition(Vector2 newRootScreenPosition)
        {
            base.setRootScreenPosition(newRootScreenPosition);

			if(hangers != null)
			{
				hangers.SetRootScreenPosition(newRootScreenPosition);
			}
        }

        protected override ScreenRect getScreenAreaOccupiedAtRootPosition(Vector2 rootScreenPosition)
        {
            var toReturn = base.getScreenAreaOccupiedAtRootPosition(rootScreenPosition);

            if(hangers != null)
            {
                toReturn.Encapsulate(hangers.GetScreenAreaOccupiedAtRootPosition(rootScreenPosition));
            }

            return toReturn;
        }

        protected override void updateRenderConfigData(VisibilityConfiguration visConfig)
        {
            base.updateRenderConfigData(visConfig);
            //we need to turn it off while hangers are animating, for hanger animations to look right.
            if (hangers != null)
            {
                // Runs after the base so that it overrides whatever Show value the base wrote.
                visConfig.Show = !hangers.HangersOnly;
            }
        }

        /// <summary>
        /// The default passes the target through unchanged; subclasses unwrap stacks here.
        /// </summary>
        protected virtual DataComposition getDataCompositionForHangers()
        {
            return TargetData;
        }
	}
}
