/*
 * Wraps the base canvas content with an optional hangers component on the same object and an
 * Animator, and keeps both in step with the content's lifecycle. On activation the base runs
 * first, then the hangers receive the shown data composition, and the animator gets its Mode
 * integer and Show flag. Deactivation clears Show and deactivates the hangers. Position and
 * screen-area calls are forwarded so the hangers move with the root and count toward the occupied
 * rect. Awake has to run before activation, because it resolves both components.
 */
using solnerex.core.ui.moz.implementations;
using UnityEngine;
using cardinal.src.cardsScreen;
using solnerex.core.data.composition;
using hydra.deckeditor;

namespace cardinal.src.ui.moz
{
    public class CardinalMozCanvasContentSimple : MozCanvasContentSimple, ICardinalMozContent
	{
		[SerializeField]
		protected Animator mozAnimator;
        [SerializeField]
        private int hangersOnlyAnimationMode = 3;

		private CardinalMozHangers hangers;

        /// <summary>
        /// Holds the last value passed in through SetAnimationMode, and stays zero until a handler
        /// sets it.
        /// </summary>
        private int storedAnimationMode;

        public CardinalMozHangers Hangers { get { return hangers; } }

		void ICardinalMozContent.SetAnimationMode(int animationMode)
		{
			this.storedAnimationMode = animationMode;
		}

        /// <summary>
        /// A hangers-only state overrides the stored mode. For example, a stored mode of 1 with
        /// HangersOnly true yields hangersOnlyAnimationMode, which is 3 by default.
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

        protected override void Awake()
        {
            base.Awake();

			// Null when there is no hangers component, which is why every hangers call below is
			// guarded.
			hangers = GetComponent<CardinalMozHangers>();

			if (mozAnimator == null)
			{
				mozAnimator = GameObjectUtil.GetComponentOrThrow<Animator>(this);
			}
		}

        protected override void activate(DataComposition targetDataComp)
        {
            base.activate(targetDataComp);
            if (hangers != null)
            {
                hangers.Activate(getDataCompositionForTargetInstance());
            }

			mozAnimator.SetInteger("Mode", getAnimationMode());
			mozAnimator.SetBool("Show", true);
        }

        protected override void deactivate()
        {
			mozAnimator.SetBool("Show", false);
            if (hangers != null)
            {
                hangers.Deactivate();
            }
        }

        protected override DataComposition getDataCompositionForTargetInstance()
		{
			if(TargetData == null)
			{
				return null;
			}

            // If the target holds an ArchetypeStack, the hangers see the archetype's composition
            // rather than the stack entry; any other target is passed through unchanged.
            if (TargetData.TryGetOne(out ArchetypeStack archetypeStack))
            {
                return archetypeStack.Archetype.Composition;
            }
            
            return TargetData;
		}

		public override void SetRootScreenPosition(Vector2 newRootScreenPosition)
		{
			base.SetRootScreenPosition(newRootScreenPosition);

			if(hangers != null)
			{
				hangers.SetRootScreenPosition(newRootScreenPosition);
			}
		}

		public override ScreenRect GetScreenAreaOccupiedAtRootPosition(Vector2 rootScreenPosition)
		{
			var toReturn = base.GetScreenAreaOccupiedAtRootPosition(rootScreenPosition);

			if(hangers != null)
			{
				// Grows the base rect so it also covers the area the hangers occupy.
				toReturn.Encapsulate(hangers.GetScreenAreaOccupiedAtRootPosition(rootScreenPosition));
			}

			return toReturn;
		}
	}
}
