/*
 * Pages through DataComposition items, replacing each page with a staggered hide of the old cards
 * followed by a staggered show of the new ones. displayPage creates one inactive renderer per item
 * and passes the old and new pages to a coroutine. The coroutine hides, waits, destroys, then
 * activates and shows. While it runs, busy is set, PageReady is false and Increment and Decrement
 * do nothing.
 */
namespace cardinal.src.ui {

	using UnityEngine;
	using UnityEngine.Serialization;

	using System;
	using System.Collections;
	using System.Collections.Generic;

	using cardinal.src.commerce;
	using solnerex.core.data.composition;

	
	public class AnimatedContentList
		: PageableList<DataComposition>
	{
		[SerializeField][FormerlySerializedAs("prefab")]
		protected AnimatedContentRenderer defaultPrefab;

		// Previous Page
		private List<Tuple<AnimatedContentRenderer, DataComposition>> previousPage;

		// Animation Controls
		private bool busy;

		#region editor exposed properties
			[SerializeField]
			private float showStaggerDelay = 0.1f;
			[SerializeField]
			private float hideStaggerDelay = 0.1f;

			[SerializeField]
			private float hideDuration = 1f;
			[SerializeField]
			private float showDuration = 1f;
		#endregion

		#region properties
		/// <summary>
		/// ButtonWaitForPageReady reads this every frame to gate its button.
		/// </summary>
		public bool PageReady {
			get {
				return !this.busy;
			}
		}
		#endregion


		protected override void displayPage(IList<DataComposition> items) {
			if (this.defaultPrefab == null) {
				Debug.LogError("Missing prefab for AnimatedContentRenderer!", this);
				return;
			}
		
			// Cards start inactive so they stay invisible while the old page is still hiding.
			List<Tuple<AnimatedContentRenderer, DataComposition>> nextPage = new List<Tuple<AnimatedContentRenderer, DataComposition>>();
			foreach (DataComposition data in items) {
				var prefab = getPrefabForData(data);
				AnimatedContentRenderer card = GameObjectUtil.Instantiate(prefab, this.transform);
				card.gameObject.SetActive(false);
				nextPage.Add(new Tuple<AnimatedContentRenderer, DataComposition>(card, data));
			}

			this.StartCoroutine(displayPage(this.previousPage, nextPage));
			// This is stored before the coroutine finishes, and becomes the set of cards hidden
			// and destroyed on the following page change.
			this.previousPage = nextPage;
		}
		/// <summary>
		/// Subclasses can override this to pick a prefab per item. The base version always returns
		/// defaultPrefab.
		/// </summary>
		protected virtual AnimatedContentRenderer getPrefabForData(DataComposition data) {
			return this.defaultPrefab;
		}

		private IEnumerator displayPage(List<Tuple<AnimatedContentRenderer, DataComposition>> previousPage, List<Tuple<AnimatedContentRenderer, DataComposition>> nextPage) {
			this.busy = true;
			if (previousPage != null) {
				var stagger = Mathf.Max(0, this.hideStaggerDelay);
				for (var last = 0; last < previousPage.Count; ++last) {
					var pair = previousPage[last];
					// Item n starts hiding n × stagger seconds in, and a negative stagger is
					// clamped to 0.
					pair.Item1.Hide(last * stagger);
				}
				// The wait covers the full staggered duration, so every item has finished hiding
				// when the destroy runs.
				var totalDuration = getTotalDuration(this.hideStaggerDelay, this.hideDuration, previousPage.Count);
				if (totalDuration > 0)
					yield return new WaitForSeconds(totalDuration);

				foreach (var pair in previousPage)
					GameObject.Destroy(pair.Item1.gameObject);
			}

			// An empty page only removes the old cards before clearing busy.
			if (nextPage.Count > 0) {
				// Prep the prefab for showing
				var stagger = Mathf.Max(0, this.showStaggerDelay);
				for (var i = 0; i < nextPage.Count; ++i) {
					var pair = nextPage[i];
					pair.Item1.gameObject.SetActive(true);
				}

				// Give "WillRenderCanvases" a chance to run
				yield return null;

				for (var i = 0; i < nextPage.Count; ++i) {
					var pair = nextPage[i];
					// Each card receives its data here and starts animating after i × stagger
					// seconds.
					pair.Item1.Show(pair.Item2, i * stagger);
				}

				var totalDuration = getTotalDuration(this.showStaggerDelay, this.showDuration, nextPage.Count);
				if (totalDuration > 0)
					yield return new WaitForSeconds(totalDuration);
			}

			this.busy = false;
		}


		public override void Decrement() {
			if (!this.busy)
				base.Decrement();
		}

		public override void Increment() {
			if (!this.busy)
				base.Increment();
		}



		/// <summary>
		/// Gives the time from the first start to the last finish: the last item starts after
		/// (count − 1) × stagger and then runs for duration. For example, 5 items with 0.1 stagger
		/// and a 1 s duration give 1.4 s.
		/// </summary>
		private static float getTotalDuration(float stagger, float duration, int count) {
			return Mathf.Max(0f, duration) + ((count - 1) * Mathf.Max(0, stagger));
		}
	}

}
