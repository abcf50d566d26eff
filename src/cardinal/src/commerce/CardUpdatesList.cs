/*
 * Shows pages of archetype items as animated card renderers. Each new page instantiates hidden
 * renderers, then a coroutine hides the previous page's cards one after another, waits for them,
 * destroys them, activates the new cards and shows them one after another. The busy flag stays set
 * for the whole coroutine, so Increment and Decrement ignore paging requests until the animation
 * ends. previousPage carries one call's renderers to the next call so they can be hidden and
 * destroyed then.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using solnerex.core.archetypes;
using UnityEngine;

namespace cardinal.src.commerce
{
    public class CardUpdatesList : PageableList<ArchetypeComponent>
    {

        [SerializeField]
        private UpdatedCardRenderer prefab = null;
        [SerializeField]
        private float showStaggerDelay = 0.1f;
        [SerializeField]
        private float hideStaggerDelay = 0.1f;
        [SerializeField]
        private float hideDuration = 1f;
        [SerializeField]
        private float showDuration = 1f;

        private bool busy;
		private List<Tuple<UpdatedCardRenderer, ArchetypeComponent>> previousPage = null;

        protected override void displayPage(IList<ArchetypeComponent> items)
        {
			List<Tuple<UpdatedCardRenderer, ArchetypeComponent>> nextPage = new List<Tuple<UpdatedCardRenderer, ArchetypeComponent>>();
            foreach (ArchetypeComponent item in items)
            {
                UpdatedCardRenderer card = GameObjectUtil.Instantiate(prefab, this.transform);
                card.gameObject.SetActive(false);
				nextPage.Add(new Tuple<UpdatedCardRenderer, ArchetypeComponent>(card, item));
            }
			StartCoroutine(displayPage(previousPage, nextPage));
            // The coroutine has already received the old list as its argument, which shadows this
            // field, so replacing the field here does not change what it hides.
            previousPage = nextPage;
        }
        
		private IEnumerator displayPage(List<Tuple<UpdatedCardRenderer, ArchetypeComponent>> previousPage, List<Tuple<UpdatedCardRenderer, ArchetypeComponent>> nextPage)
        {
            busy = true;

            if (previousPage != null)
            {
                // A negative stagger is clamped to zero, so card i starts hiding after i *
                // stagger, which is never negative.
                float hideStagger = Mathf.Max(0f, hideStaggerDelay);
                for (int i = 0; i < previousPage.Count; i++)
                {
					Tuple<UpdatedCardRenderer, ArchetypeComponent> kvp = previousPage[i];
                    kvp.Item1.Hide(i * hideStagger);
                }
                float hideDelay = getTotalDuration(hideStaggerDelay, hideDuration, previousPage.Count);
                if (hideDelay > 0)
                {
                    yield return new WaitForSeconds(hideDelay);
                }

				foreach (var cardOnPage in previousPage)
				{
					Destroy(cardOnPage.Item1.gameObject);
				}
            }

			if (nextPage.Count > 0)
            {
                float showStagger = Mathf.Max(0f, showStaggerDelay);
                for (int i = 0; i < nextPage.Count; i++)
                {
					var kvp = nextPage[i];
                    kvp.Item1.gameObject.SetActive(true);
                }

                // Waits one frame with the renderers active, so Unity has run Start on them before
                // Show is called.
                yield return null;

                for (int i = 0; i < nextPage.Count; i++)
                {
					var kvp = nextPage[i];
                    kvp.Item1.Show(kvp.Item2.Composition, i * showStagger);
                }
                float showDelay = getTotalDuration(showStaggerDelay, showDuration, nextPage.Count);
                if (showDelay > 0)
                {
                    yield return new WaitForSeconds(showDelay);
                }
            }

            busy = false;
        }

        public override void Decrement()
        {
            if (busy == false)
                base.Decrement();
        }

        public override void Increment()
        {
            if (busy == false)
                base.Increment();
        }
        
        public override void Dismiss()
        {
            base.Dismiss();
        }

        /// <summary>
        /// Time until the last staggered item finishes: its start delay (count - 1) * stagger plus
        /// one duration, with negative inputs clamped to zero. For example, 5 cards with stagger
        /// 0.1 and duration 1 give 0.4 + 1 = 1.4 seconds.
        /// </summary>
        private static float getTotalDuration(float stagger, float duration, int count)
        {
            return Mathf.Max(0, duration) + (count - 1) * Mathf.Max(0, stagger);
        }

    }
}
