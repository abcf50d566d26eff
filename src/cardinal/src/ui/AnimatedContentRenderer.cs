/*
 * Drives one animated card. Show creates the content prefab under contentRoot, assigns its data,
 * lets subclasses configure it, waits out the delay and sets the Animator's Show bool and Ready
 * trigger. Hide waits and then sets Show to false. Each call stops the previous coroutine, so only
 * one show or hide runs at a time.
 */
namespace cardinal.src.ui {

	using UnityEngine;
	using solnerex.core.ui.moz.implementations;
	using System.Collections;

	using solnerex.core.switchboard;
	using solnerex.core.data.composition;
	using System;


	public class AnimatedContentRenderer
		: MonoBehaviour
	{
		#region fields
			[SerializeField]
			protected Animator animator;

			[SerializeField]
			private SubscriptionProvider contentPrefab;

			[SerializeField]
			private Transform contentRoot;

			[SerializeField]
			private bool isMozSource;
		#endregion

		#region private fields
			private Coroutine coroutine;
		#endregion


		public void Show(DataComposition data, float delay = 0) {
			if (data == null)
				throw new ArgumentNullException("data");

			// Stopping first means a Hide issued mid-show cancels the pending show, and the
			// reverse.
			this.stopCoroutine();
			this.coroutine = this.StartCoroutine(this.show(data, delay));
		}

		public void Hide(float delay = 0) {
			this.stopCoroutine();
			this.coroutine = this.StartCoroutine(this.hide(delay));
		}

		private void stopCoroutine() {
			if (this.coroutine != null) {
				StopCoroutine(this.coroutine);
				this.coroutine = null;
			}
		}


		private IEnumerator show(DataComposition data, float delay) {
			// Clears a Ready trigger left set by an earlier call so it cannot fire early.
			animator.ResetTrigger("Ready");
			// Each Show adds a fresh content instance under contentRoot.
			var card = GameObjectUtil.Instantiate(this.contentPrefab, this.contentRoot);
			
			if (card.gameObject.activeSelf == false)
				card.gameObject.SetActive(true);
			card.Data = data;

			// Runs the subclass hook as a nested coroutine. The base version finishes at once.
			yield return configureContent(card.gameObject, data);

			if (this.isMozSource)
				card.gameObject.AddComponent<MozProviderSourceMarkup>();

			var startTime = Time.time;
			// Polls every frame from the start time, and a delay of 0 or less skips waiting
			// entirely.
			while (delay > 0 && Time.time < startTime + delay)
				yield return null;

			this.animator.SetBool("Show", true);
			this.animator.SetTrigger("Ready");
		}

		/// <summary>
		/// Override this to fill in or load the content before the card animates in.
		/// </summary>
		protected virtual IEnumerator configureContent(GameObject content, DataComposition data) {
			yield break;
		}



		private IEnumerator hide(float delay) {
			animator.ResetTrigger("Ready");
			if (delay > 0)
				yield return new WaitForSeconds(delay);

			animator.SetBool("Show", false);
			animator.SetTrigger("Ready");
		}
	}

}
